using NorreRex.Interfaces;

namespace NorreRex.UI.InterfaceLayer.Common
{
    /// <summary>
    /// A data-entry control that an AND/OR box creates empty and then fills: with its argument, with
    /// the data provider it reads from, and with an existing condition to show.
    /// </summary>
    public interface IInitialize
    {
        void Initialize(object _argument);
        void Initialize(object _argument, IClientDataProvider _dataProvider);
        void Initialize(object _argument, IClientDataProvider _dataProvider, ICondition _condition);
    }
}
