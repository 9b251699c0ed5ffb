/*
 * Layer contracts: every layer view model exposes its selection, its layer type and its covariant
 * model. Linked data layers also expose their data and column index, and a way to change the data.
 */
using Cyrerio.Model;
using System;

namespace Cyrerio.ViewModel
{
    public interface ILayerViewModel<out TLayerModel> : IDisposable where TLayerModel : BaseLayerModel
    {
        bool IsSelected { get; set; }
        LayerType LayerType { get; }
        TLayerModel LayerModel { get; }
    }
    public interface ILinkedDataLayer
    {
        bool IsLinkedData { get; }
        /// <summary>
        /// 연동중인 데이터 행의 인덱스
        /// </summary>
        int ColumnIndex { get; set; }
        string Data { get; }
        void ChangeData(string data);
    }
}
