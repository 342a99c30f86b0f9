-- Minibusiness tables; columns are the keys of Common/Model and Misc and those the forms send.
create table if not exists atype (
    id integer primary key autoincrement, usercode text, fullname text, name text, pycode text, comment text,
    parentid integer default 0, level integer default 0, sonnum integer default 0, typecode text, parenttypecode text,
    kind integer default 0, ischeckbtype integer default 0, issys integer default 0, isdeleted integer default 0,
    total real default 0, initotal real default 0);

create table if not exists btype (
    id integer primary key autoincrement, usercode text, fullname text, name text, pycode text, comment text,
    classid integer default 0, kind integer default 0, creditlimit real default 0, creditdays integer default 0, area text,
    artotal real default 0, iniartotal real default 0, preartotal real default 0, inipreartotal real default 0,
    aptotal real default 0, iniaptotal real default 0, preaptotal real default 0, inipreaptotal real default 0,
    isdeleted integer default 0);

create table if not exists etype (
    id integer primary key autoincrement, usercode text, fullname text, name text, pycode text, comment text,
    deptid integer default 0, isoperator integer default 0, password text, isdeleted integer default 0);

create table if not exists dept (
    id integer primary key autoincrement, usercode text, fullname text, name text, pycode text, comment text,
    isdeleted integer default 0);

create table if not exists ktype (
    id integer primary key autoincrement, usercode text, fullname text, name text, pycode text, comment text,
    classid integer default 0, isdeleted integer default 0);

create table if not exists ptype (
    id integer primary key autoincrement, usercode text, fullname text, name text, pycode text, comment text,
    classid integer default 0, standard text, model text, area text, unit text, preprice real default 0,
    retailprice real default 0, recentprice real default 0, barcode text, iniprice real default 0,
    iniqty integer default 0, isdeleted integer default 0);

-- the class trees of goods (kind 0), units (1) and warehouses (2)
create table if not exists class (
    id integer primary key autoincrement, usercode text, fullname text, name text, pycode text, comment text,
    parentid integer default 0, level integer default 1, sonnum integer default 0, typecode text, parenttypecode text,
    kind integer default 0, isstop integer default 0, isdeleted integer default 0);

-- state: 1 draft, 2 posted, 3 settled
create table if not exists billindex (
    id integer primary key autoincrement, usercode text, kind integer, date text, summary text,
    btypeid integer default 0, etypeid integer default 0, deptid integer default 0, ktypeid integer default 0,
    ktypeid2 integer default 0, atypeid integer default 0, billerid integer default 0, auditorid integer default 0,
    period integer default 0, isredword integer default 0, isredwordold integer default 0, state integer default 1,
    total real default 0, gatheringtotal real default 0, gatheringdate text, sourceid integer default 0,
    sourcekind integer default 0);

create table if not exists billdetail (
    id integer primary key autoincrement, billid integer, billkind integer, billdate text, period integer default 0,
    atypeid integer default 0, btypeid integer default 0, etypeid integer default 0, ktypeid integer default 0,
    ktypeid2 integer default 0, ptypeid integer default 0, comment text, qty real default 0, price real default 0,
    total real default 0, discount real default 0, discountprice real default 0, discounttotal real default 0,
    taxrate real default 0, taxprice real default 0, tax real default 0, taxtotal real default 0,
    costprice real default 0, costtotal real default 0, toqty real default 0, isredword integer default 0,
    isredwordold integer default 0, sourcebillid integer default 0, sourcebillkind integer default 0,
    sourcedetailid integer default 0, detailkind integer default 0);

create table if not exists goodsstock (
    id integer primary key autoincrement, ptypeid integer, ktypeid integer, qty real default 0);

-- what the condition dialogs keep (date range, warehouse)
create table if not exists setting (name text primary key, value text);

-- the rights an operator has: one row a page of the main menu
create table if not exists privilege (id integer primary key autoincrement, name text, page text);
insert or ignore into privilege (id, name, page) values
    (1, '账户', 'BaseInfo/ATypeList.xaml'),
    (2, '往来单位', 'BaseInfo/BTypeList.xaml'),
    (3, '职员', 'BaseInfo/ETypeList.xaml'),
    (4, '部门', 'BaseInfo/DeptList.xaml'),
    (5, '仓库', 'BaseInfo/KTypeList.xaml'),
    (6, '商品', 'BaseInfo/PTypeList.xaml'),
    (7, '操作员', 'Misc/UserPowers.xaml'),
    (8, '库存信息', 'Report/GoodsStockList.xaml'),
    (9, '单据列表', 'Bill/BillList.xaml'),
    (10, '库存盘点', 'Report/GoodsStockInventoryList.xaml'),
    (11, '进货单', 'Bill/BuyBill.xaml'),
    (12, '进货退货单', 'Bill/ReturnBuyBill.xaml'),
    (13, '销售单', 'Bill/SaleBill.xaml'),
    (14, '销售退货单', 'Bill/SaleBackBill.xaml'),
    (15, '收款单', 'Bill/GatheringBill.xaml'),
    (16, '付款单', 'Bill/PaymentBill.xaml'),
    (17, '调拨单', 'Bill/TransferBill.xaml'),
    (18, '入库单', 'Bill/StockInBill.xaml'),
    (19, '出库单', 'Bill/StockOutBill.xaml');

-- a first start: the root of each class tree and one operator (admin / admin)
insert or ignore into class (id, usercode, fullname, name, parentid, level, kind) values (1, '00', '全部商品', '全部商品', 0, 1, 0);
insert or ignore into class (id, usercode, fullname, name, parentid, level, kind) values (2, '00', '全部单位', '全部单位', 0, 1, 1);
insert or ignore into class (id, usercode, fullname, name, parentid, level, kind) values (3, '00', '全部仓库', '全部仓库', 0, 1, 2);
insert or ignore into etype (id, usercode, fullname, name, pycode, isoperator, password)
    values (1, 'admin', '管理员', '管理员', 'GLY', 1, '21232f297a57a5a743894a0e4a801fc3');
