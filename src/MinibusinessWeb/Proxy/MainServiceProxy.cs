using Carpa.Net;

namespace MinibusinessWeb.Proxy
{
    /// <summary>The main form's proxy; the main form calls nothing on it.</summary>
    public class MainServiceProxy : WebServiceProxy
    {
    }
}
