/*
 * Abstract base for singleton managers that each own one management file, report whether it holds
 * data, and read typed values from it by key.
 */
using System.IO;
using Cyrerio.Common;

namespace Cyrerio.ViewModel.Common
{
    /// <summary>
    /// マネージャークラスの規範を示したクラス
    /// </summary>
    /// <typeparam name="TManager"></typeparam>
    public abstract class BaseManager<TManager> : Singleton<TManager> where TManager : class
    {
        /// <summary>
        /// 管理ファイル
        /// </summary>
        protected abstract FileInfo ManagementFileInfo { get; }

        public abstract bool IsExistsData { get; }

        public abstract TData ReadData<TData>(string key);
    }
}
