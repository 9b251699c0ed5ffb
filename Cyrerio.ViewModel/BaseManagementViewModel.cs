/*
 * Keeps a value for each tab, keyed by the tab's Guid. It listens for tab selection and tab
 * closing messages so subclasses can create, switch and drop entries as tabs change.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.ViewModel.Message;

namespace Cyrerio.ViewModel
{
    public abstract class BaseManagementViewModel<TManagementValue> : BaseViewModel
    {
        public BaseManagementViewModel(IMessenger messenger) : base(messenger)
        {
            this.Management = new Dictionary<Guid, TManagementValue>();

            // A null messenger skips registration, so the tab handlers never run.
            if (messenger != null)
            {
                messenger.Register<TabSelectedMessage>(this, OnTabSelectedMessage);
                messenger.Register<TabClosedMessage>(this, message => this.OnTabClosedMessage(message.Id));
            }
        }

        protected IDictionary<Guid, TManagementValue> Management { get; }

        protected virtual void SaveCurrentStatus(Guid id, TManagementValue newManagementValue)
        {
            // Only ids already present are updated; an unknown id is ignored rather than added.
            if (this.Management.ContainsKey(id))
            {
                this.Management[id] = newManagementValue;
            }
        }

        protected abstract void OnTabSelectedMessage(TabSelectedMessage message);
        protected abstract void OnTabClosedMessage(Guid id);
    }
}
