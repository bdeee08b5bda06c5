// 替身：应用用网页视图（UniWebView）打开的网站：主站、商城、商城的搜索与商品页。非原网站代码。
// 页面由请求算出：搜索页列出名字含关键词的商品（data/tables/goods.json），商品页给出该商品，其余页面标出主机与路径。
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

public static class WebPages
{
    const string Search = "/search/keywords=";

    public static bool Serves(string host)
    {
        return host == "www.mainsite.example" || host == "shop.mainsite.example" || host == "m.shop.example" || host == "www.shop.example";
    }

    public static Task Handle(HttpContext ctx, string host, string path)
    {
        var goods = (JArray)StubServer.Data("tables/goods.json");
        string title = host + path;
        var rows = new StringBuilder();
        int k = path.IndexOf(Search, StringComparison.Ordinal);
        if (k >= 0)
        {
            // 搜索结果：PT_Search 把关键词原样接在路径后
            string word = path.Substring(k + Search.Length);
            title = "搜索：" + word;
            foreach (JToken g in goods.Where(g => ((string)g["name"]).Contains(word, StringComparison.Ordinal)))
            {
                rows.Append("<li><a href=\"https://www.shop.example/goods/index?id=").Append((int)g["goods_id"]).Append("\">")
                    .Append(WebUtility.HtmlEncode((string)g["name"])).Append("</a> ￥").Append((string)g["sell_price"]).Append("</li>");
            }
            if (rows.Length == 0)
            {
                rows.Append("<li>没有找到相关商品</li>");
            }
        }
        else if (path == "/goods/index")
        {
            JToken g = goods.FirstOrDefault(x => (string)x["goods_id"] == ctx.Request.Query["id"]);
            if (g == null)
            {
                return StubServer.NotFound(ctx);
            }
            title = (string)g["name"];
            rows.Append("<li>￥").Append((string)g["sell_price"]).Append("</li><li>").Append((string)g["length"]).Append('x')
                .Append((string)g["width"]).Append('x').Append((string)g["height"]).Append("</li>");
        }
        string html = "<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(title) + "</title>"
            + "</head>"
            + "<body><div class=\"meun-icon\">☰</div><h1>" + WebUtility.HtmlEncode(title) + "</h1><ul>" + rows + "</ul></body></html>";
        return StubServer.Bytes(ctx, Encoding.UTF8.GetBytes(html), "text/html; charset=utf-8");
    }
}
