using System.Security;

namespace Minibusiness.BaseInfo
{
    // 节点确认事件
    public delegate void ConfirmedEvent<T>( T data);
    //增加、修改、删除等操作之后的回调方法
    public delegate void OperatedEvent<T>( T data );



    //删除结构等功能实现定义
    public delegate void TreeNodeRemoving(ulong parentClassId, Carpa.Net.WebServiceSucceedEventHandler<bool> onSuccess);
}
