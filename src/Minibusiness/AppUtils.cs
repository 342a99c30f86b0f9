/*
 * Opens bill pages by kind. The static constructor fills a map from each supported BillKind to its
 * XAML page path. ShowBillPage puts the bill id and mode into a hash object under the keys BillID
 * and BillMode, and passes it to PageManager along with that page path. A kind that is not in the
 * map raises AbortException. CheckError is a small guard that throws AbortException with the given
 * message.
 */
using System.Collections.Generic;
using Carpa.Collections;
using Carpa.Windows.Common;
using Carpa.Windows.Controls;
using Carpa.Common;
using MinibusinessWeb.Common.Model;
using MinibusinessWeb.Bill.Proxy;

namespace Minibusiness
{
    public static class AppUtils
    {
        public static void ShowBillPage(BillKind billKind, ulong billId, BillMode billMode)
        {
            IHashObject userState = new HashObject();
            userState["BillID"] = billId;
            userState["BillMode"] = billMode;

            // Only the nine kinds registered in the static constructor are found; any other kind
            // aborts before a page opens.
            if ( billPages.ContainsKey( billKind) )
            {
                PageManager.ShowPage(billPages[billKind], userState);
            }
            else
            {
                throw new AbortException("未实现的单据类型");
            }           
        }

        static Dictionary<BillKind, string> billPages;

        static AppUtils()
        {
            billPages = new Dictionary<BillKind, string>();

            billPages.Add( BillKind.Buy, "Bill/BuyBill.xaml");
            billPages.Add( BillKind.Sale, "Bill/SaleBill.xaml");
            billPages.Add( BillKind.BuyReturn, "Bill/ReturnBuyBill.xaml");
            billPages.Add( BillKind.SaleBack, "Bill/SaleBackBill.xaml");
            billPages.Add( BillKind.Gathering, "Bill/GatheringBill.xaml");
            billPages.Add( BillKind.Payment, "Bill/PaymentBill.xaml");
            billPages.Add( BillKind.CashTransfer, "Bill/TransferBill.xaml");
            billPages.Add( BillKind.ItemOut, "Bill/StockOutBill.xaml");
            billPages.Add( BillKind.ItemIn, "Bill/StockInBill.xaml");
        }

        /// <summary>
        /// The condition describes the error case: true throws, false returns without effect.
        /// </summary>
        public static void CheckError( bool condition, string s )
        {
            if (condition)
            {
                throw new AbortException(s);
            }
        }
    }
}
