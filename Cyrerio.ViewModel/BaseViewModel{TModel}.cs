/*
 * Holds a TModel only through a weak reference. The parameterless constructor creates the model
 * with Activator and also keeps a strong field to it. A model passed in can be collected once
 * nothing else refers to it, and after that Model returns null.
 */
using System;
using GalaSoft.MvvmLight.Messaging;

namespace Cyrerio.ViewModel
{
    public abstract class BaseViewModel<TModel> : BaseViewModel, IDisposable where TModel : class
    {
        private System.WeakReference<TModel> _weakReference;
        private TModel _createdModel;

        public BaseViewModel(IMessenger messenger)
            : base(messenger)
        {
            // Activator needs a public parameterless constructor on TModel and throws otherwise.
            this._weakReference = new System.WeakReference<TModel>(this._createdModel = Activator.CreateInstance(typeof(TModel)) as TModel);
        }

        public BaseViewModel(IMessenger messenger, TModel model)
            : base(messenger)
        {
            this._weakReference = new System.WeakReference<TModel>(model);
        }

        protected TModel Model
        {
            get
            {
                if (this._weakReference.TryGetTarget(out TModel model))
                {
                    return model;
                }

                return default(TModel);
            }
            set
            {
                this._weakReference.SetTarget(value);
            }
        }

        public virtual void Dispose()
        {
            // Disposal clears the target, unregisters every message this instance registered and
            // runs MVVM Light's Cleanup.
            this._weakReference.SetTarget(default(TModel));

            this.MessengerInstance.Unregister(this);
            this.Cleanup();
        }
    }
}
