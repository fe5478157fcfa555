// Stand-in for any other web site, for AlveRio's page-title fetch, as the program's HTTP proxy. It is
// not the real site: every GET gets a small page whose <title> is made from the request's host and path.
using System.Net;

namespace ServiceStandIn
{
    static class Pages
    {
        public static Task Any(HttpContext c) => c.Request.Method != "GET" ? Http.NotFound(c) : Http.Html(c,
            $"<html><head><title>Page at {WebUtility.HtmlEncode(c.Request.Host.Host + c.Request.Path)}</title></head><body></body></html>");
    }
}
