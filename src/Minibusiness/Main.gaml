<local:MainForm xmlns="http://schemas.microsoft.com/winfx/2006/xaml/presentation"
                xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml"
                xmlns:c="clr-namespace:Carpa.Windows.Controls;assembly=Carpa.Windows.Controls"
                xmlns:local="clr-namespace:Minibusiness;assembly=Minibusiness">
    <DockPanel>
        <Menu DockPanel.Dock="Top">
            <MenuItem Header="基本信息">
                <MenuItem Header="会计科目" Tag="BaseInfo/ATypeList.xaml"/>
                <MenuItem Header="往来单位" Tag="BaseInfo/BTypeList.xaml"/>
                <MenuItem Header="职员" Tag="BaseInfo/ETypeList.xaml"/>
                <MenuItem Header="部门" Tag="BaseInfo/DeptList.xaml"/>
                <MenuItem Header="仓库" Tag="BaseInfo/KTypeList.xaml"/>
                <MenuItem Header="商品" Tag="BaseInfo/PTypeList.xaml"/>
            </MenuItem>
            <MenuItem Header="单据">
                <MenuItem Header="进货单" Tag="Bill/BuyBill.xaml"/>
                <MenuItem Header="进货退货单" Tag="Bill/ReturnBuyBill.xaml"/>
                <MenuItem Header="销售单" Tag="Bill/SaleBill.xaml"/>
                <MenuItem Header="销售退货单" Tag="Bill/SaleBackBill.xaml"/>
                <MenuItem Header="收款单" Tag="Bill/GatheringBill.xaml"/>
                <MenuItem Header="付款单" Tag="Bill/PaymentBill.xaml"/>
                <MenuItem Header="调拨单" Tag="Bill/TransferBill.xaml"/>
                <MenuItem Header="入库单" Tag="Bill/StockInBill.xaml"/>
                <MenuItem Header="出库单" Tag="Bill/StockOutBill.xaml"/>
                <Separator/>
                <MenuItem x:Name="__menuItem1" Header="单据列表"/>
            </MenuItem>
            <MenuItem Header="报表">
                <MenuItem x:Name="__menuItem2" Header="商品库存分类账"/>
                <MenuItem Header="库存信息" Tag="Report/GoodsStockList.xaml"/>
            </MenuItem>
            <MenuItem Header="系统">
                <MenuItem Header="操作员" Tag="Misc/UserPowers.xaml"/>
                <MenuItem Header="退出" Tag="DoExit"/>
            </MenuItem>
        </Menu>
        <c:MDIPanel x:Name="mdiPanel"/>
    </DockPanel>
</local:MainForm>
