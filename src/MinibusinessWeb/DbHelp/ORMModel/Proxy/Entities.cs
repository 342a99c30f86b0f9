/*
 * Declares the entity interfaces, each extending IEntity; several add no members of their own, and
 * IBill is the type the bill services save.
 */
using System;
using Carpa.Collections;
using MinibusinessWeb.BaseInfo.Proxy;
using MinibusinessWeb.Bill.Proxy;

namespace MinibusinessWeb.DbHelp.ORMModel.Proxy
{
    // Entities are hashes: a property stands for the key of its lower-cased name.
    public interface IAType : IEntity { }

    public interface IBType : IEntity { }

    public interface IClass : IEntity
    {
        ClassKind Kind { get; set; }
        ulong ParentID { get; set; }
        uint Level { get; set; }
        string FullName { get; set; }
    }

    public interface IDeptType : IEntity { }

    public interface IEType : IEntity { }

    public interface IKType : IEntity { }

    public interface IPType : IEntity
    {
        decimal IniPrice { get; set; }
        int IniQty { get; set; }
    }

    public interface IBill : IEntity
    {
        /// <summary>
        /// Typed as BillKind, so alias names such as BuyDraft and Buy give the same value.
        /// </summary>
        BillKind Kind { get; set; }
    }

    public interface IBillDetailEx : IEntity { }

    public interface IOtherBillDetailEx : IEntity { }

    public interface IGoodsStockInventory : IEntity
    {
        ulong PTypeID { get; set; }
        ulong KTypeID { get; set; }
        decimal Qty { get; set; }
        decimal Price { get; set; }
        DateTime BillDate { get; set; }
        /// <summary>
        /// Same enum as IBill.Kind, so StockIn and ItemIn, for example, are one value here.
        /// </summary>
        BillKind BillKind { get; set; }
    }
}
