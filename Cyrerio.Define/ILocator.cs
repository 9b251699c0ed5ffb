/*
 * Maps interfaces to classes: Register, Unregister and Clear manage mappings, while GetInstance
 * and CreateInstance resolve them.
 */
namespace Cyrerio.Define
{
    /// <summary>
    /// 객체 리졸버
    /// </summary>
    public interface ILocator
    {
        /// <summary>
        /// The new() constraint requires a public parameterless constructor; createInstance
        /// defaults to true.
        /// </summary>
        void Register<TInterface, TClass>(bool createInstance = true)
            where TInterface : class
            where TClass : class, new();

        void Unregister<TInterface>()
            where TInterface : class;

        TInterface GetInstance<TInterface>()
            where TInterface : class;

        TInterface CreateInstance<TInterface>()
            where TInterface : class;

        void Clear();
    }
}
