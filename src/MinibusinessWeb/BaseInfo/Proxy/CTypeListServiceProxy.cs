/*
 * Wraps CTypeListService: GetNodes and DeleteNode each pass a lambda to the inherited Invoke, and
 * GetNodes's handler is typed for the flat class list that the client nests by parentid.
 */
using Carpa.Collections;
using Carpa.Net;

namespace MinibusinessWeb.BaseInfo.Proxy
{
    public class CTypeListServiceProxy : WebServiceProxy
    {
        readonly CTypeListService service = new CTypeListService();

        public void GetNodes(int kind, ulong rootId, WebServiceSucceedEventHandler<IHashObjectList> onSuccess)
        {
            Invoke(() => service.GetNodes(kind, rootId), onSuccess);
        }

        public void DeleteNode(ulong classId, WebServiceSucceedEventHandler onSuccess)
        {
            Invoke(() => service.DeleteNode(classId), onSuccess);
        }
    }
}
