namespace MinibusinessWeb.Bill.Proxy
{
    /// <summary>
    /// The kinds of bill. The forms and the bill list name one kind by two names; both share its value.
    /// </summary>
    public enum BillKind
    {
        Sale = 11,
        Buy = 34,
        BuyDraft = Buy,
        BuyReturn = 6,
        ReturnBuy = BuyReturn,
        SaleBack = 45,
        SaleBackBill = SaleBack,
        Gathering = 4,
        收款单 = Gathering,
        Payment = 66,
        PaymentBill = Payment,
        CashTransfer = 17,
        TransferBill = CashTransfer,
        ItemOut = 9,
        StockOut = ItemOut,
        ItemIn = 14,
        StockIn = ItemIn,
        InventIncrease = 40,
        InventRreduce = 41,
    }

    /// <summary>How a bill page opens a bill: create, edit or view, each under the names the pages use.</summary>
    public enum BillMode
    {
        Insert = 0,
        New = Insert,
        Normal = Insert,
        Add = Insert,
        Edit = 1,
        Update = Edit,
        Modify = Edit,
        修改单据 = Edit,
        View = 2,
        Show = View,
        Get = View,
        查看单据 = View,
        AddAndSave = View,
    }
}
