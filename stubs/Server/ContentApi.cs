// 替身：内容接口 app.json.php?act=...（www.homeapp.example 与 www.homeshop.example）和表同步
// AppConst.URL + "/tables/list"，非原服务器代码。回答由请求与 data/ 下的数据算出，字段按应用的数据类。
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class ContentApi
{
    public static Task Handle(HttpContext ctx)
    {
        IQueryCollection q = ctx.Request.Query;
        string act = q["act"];
        string id = q["id"];
        JToken data;
        switch (act)
        {
            case "kanjia_index":
                JObject d = Designs();
                data = List(d["designs"].Select(x => KanjiaMes(d, x)), q);
                break;
            case "get_designer_info":
                data = Designer(Designs(), id);
                break;
            case "get_company_info":
                data = Company(Designs(), id);
                break;
            case "get_design_list":
                data = DesignList(Designs(), id, q["type"], q);
                break;
            case "get_design_info":
                data = DesignInfo(Designs(), id);
                break;
            case "jjbk_index":
                data = ArticleIndex(ArticleData());
                break;
            case "new_list":
                data = ArticleList(ArticleData(), null, "1", q);
                break;
            case "get_article_list":
                data = ArticleList(ArticleData(), (string)q["cat_id"] ?? "", q["type"], q);
                break;
            case "get_article_info":
                data = ArticleInfo(ArticleData(), id);
                break;
            default:
                return Reply(ctx, 400, "未知接口：" + act, null);
        }
        return data == null ? Reply(ctx, 404, "数据不存在", null) : Reply(ctx, 200, "成功", data);
    }

    /// <summary>
    /// 表同步：请求 {tables:[{name,version}],community,platform,company_id}，
    /// 回答每张所问的表里 version 比所给的新、属于该公司的行（HTTPPacketAck&lt;JHTablesList.AckData&gt;）
    /// </summary>
    public static async Task Tables(HttpContext ctx)
    {
        JObject req;
        try
        {
            req = JObject.Parse(await new StreamReader(ctx.Request.Body, Encoding.UTF8).ReadToEndAsync());
        }
        catch (JsonException)
        {
            await Reply(ctx, 400, "请求格式错误", null);
            return;
        }
        int company = (int?)req["company_id"] ?? 0;
        var data = new JObject();
        foreach (JToken t in req["tables"] ?? new JArray())
        {
            string name = (string)t["name"];
            long version = (long?)t["version"] ?? 0;
            string file = "tables/" + name + ".json";
            if (name == null || !Regex.IsMatch(name, "^[a-z_]+$") || !File.Exists(Path.Combine(StubServer.DataDir, file)))
            {
                continue;
            }
            data[name] = new JArray(StubServer.Data(file)
                .Where(r => (long)r["version"] > version && (r["company_id"] == null || (int)r["company_id"] == company)));
        }
        await Reply(ctx, 200, "成功", data);
    }

    /// <summary>
    /// GetedHttp 的外壳 {code,msg,data}；找不到时另给 HTTP 404，应用按请求失败处理（转读本地缓存）
    /// </summary>
    static Task Reply(HttpContext ctx, int code, string msg, JToken data)
    {
        ctx.Response.StatusCode = code;
        var body = new JObject { ["code"] = code, ["msg"] = msg, ["data"] = data ?? JValue.CreateNull() };
        return StubServer.Bytes(ctx, Encoding.UTF8.GetBytes(body.ToString(Formatting.None)), "application/json; charset=utf-8");
    }

    /// <summary>
    /// 分页：第 page 页（从 1 起），每页 page_num 条，包成 {list:[...]}
    /// </summary>
    static JObject List(IEnumerable<JToken> items, IQueryCollection q)
    {
        int page = Math.Max(Int(q["page"], 1), 1);
        int num = Math.Max(Int(q["page_num"], 10), 1);
        return new JObject { ["list"] = new JArray(items.Skip((page - 1) * num).Take(num)) };
    }

    static int Int(string s, int fallback)
    {
        int v;
        return int.TryParse(s, out v) ? v : fallback;
    }

    /// <summary>
    /// 按字段名从数据行取值，数据里没有的为 null
    /// </summary>
    static JObject Pick(JToken row, params string[] names)
    {
        var o = new JObject();
        foreach (string n in names)
        {
            o[n] = row[n] != null ? row[n].DeepClone() : JValue.CreateNull();
        }
        return o;
    }

    static JToken Find(JToken list, string key, string id)
    {
        return list.FirstOrDefault(r => (string)r[key] == id);
    }

    /// <summary>
    /// 网页地址（应用只存下或交给网页界面，不由本服务器提供）
    /// </summary>
    static string Link(string kind, string id, bool mobile = false)
    {
        return "https://" + (mobile ? "m" : "www") + ".homeapp.example/" + kind + "/" + id + ".html";
    }

    #region 砍价：作品、设计师、公司
    static JObject Designs()
    {
        return (JObject)StubServer.Data("designs.json");
    }

    static bool Personal(JToken design)
    {
        return (string)design["head_type"] == "1";
    }

    static JToken Author(JObject d, JToken design)
    {
        return Find(d[Personal(design) ? "designers" : "companies"], "id", (string)design["head_id"]);
    }

    static IEnumerable<JToken> DesignsOf(JObject d, string type, string id)
    {
        return d["designs"].Where(d => (string)d["head_type"] == type && (string)d["head_id"] == id);
    }

    /// <summary>
    /// kanjiames：首页瀑布流的一张卡（作品封面、作者头像与名字）
    /// </summary>
    static JToken KanjiaMes(JObject d, JToken design)
    {
        JToken a = Author(d, design);
        var o = Pick(design, "id");
        o["desc"] = design["d_desc"];
        o["url"] = Link("design", (string)design["id"]);
        o["cover_img"] = design["img_list"][0];
        o["attr"] = design["attr"];
        o["hot_number"] = design["hot_number"];
        o["img"] = a[Personal(design) ? "thumb_url" : "logo"];
        o["name"] = a[Personal(design) ? "des_name" : "name"];
        return o;
    }

    /// <summary>
    /// authorpersonal；des_number 为其作品数
    /// </summary>
    static JToken Designer(JObject d, string id)
    {
        JToken a = Find(d["designers"], "id", id);
        if (a == null)
        {
            return null;
        }
        var o = Pick(a, "id", "banner_img", "des_name", "thumb_url", "img_url", "csc_city", "des_title");
        o["des_number"] = DesignsOf(d, "1", id).Count().ToString();
        o.Merge(Pick(a, "des_working_time", "des_style", "company_name"));
        return o;
    }

    /// <summary>
    /// authorcompany；design_num 为其作品数
    /// </summary>
    static JToken Company(JObject d, string id)
    {
        JToken a = Find(d["companies"], "id", id);
        if (a == null)
        {
            return null;
        }
        var o = Pick(a, "id", "banner_img", "name", "logo", "city_name");
        o["design_num"] = DesignsOf(d, "2", id).Count().ToString();
        o.Merge(Pick(a, "phone", "address", "introduce"));
        return o;
    }

    /// <summary>
    /// 作者的作品：type "1" 设计师（authorPcase），否则公司（authorCcase）
    /// </summary>
    static JToken DesignList(JObject d, string id, string type, IQueryCollection q)
    {
        bool personal = type == "1";
        if (Find(d[personal ? "designers" : "companies"], "id", id) == null)
        {
            return null;
        }
        return List(DesignsOf(d, personal ? "1" : "2", id).Select(x =>
        {
            string did = (string)x["id"];
            JToken cover = x["img_list"][0];
            string num = ((JArray)x["img_list"]).Count.ToString();
            if (personal)
            {
                return new JObject { ["d_id"] = did, ["img_url"] = cover, ["attr"] = x["attr"], ["url"] = Link("design", did), ["d_name"] = x["d_name"], ["num"] = num };
            }
            return new JObject
            {
                ["kj_id"] = did, ["kj_name"] = x["d_name"], ["kj_title"] = x["d_title"], ["thumb_url"] = cover,
                ["url"] = Link("design", did), ["m_url"] = Link("design", did, true), ["num"] = num,
                ["img_url"] = cover, ["id"] = did, ["attr"] = x["attr"]
            };
        }), q);
    }

    /// <summary>
    /// kanjiacase：作品详情与作者抬头
    /// </summary>
    static JToken DesignInfo(JObject d, string id)
    {
        JToken x = Find(d["designs"], "id", id);
        if (x == null)
        {
            return null;
        }
        JToken a = Author(d, x);
        bool personal = Personal(x);
        var o = Pick(x, "id");
        o["d_id"] = id;
        o.Merge(Pick(x, "d_name", "d_desc", "d_title", "city", "head_type", "head_id"));
        o["head_img"] = a[personal ? "thumb_url" : "logo"];
        o["head_name"] = a[personal ? "des_name" : "name"];
        o["head_url"] = Link(personal ? "designer" : "company", (string)a["id"]);
        o["head_lable"] = a["lable"];
        o.Merge(Pick(x, "attr", "img_list"));
        return o;
    }
    #endregion

    #region 家居百科：栏目、文章
    static JObject ArticleData()
    {
        return (JObject)StubServer.Data("articles.json");
    }

    static string CatName(JObject all, string catId)
    {
        JToken c = Find(all["cats"], "cat_id", catId);
        return c == null ? null : (string)c["cat_name"];
    }

    static int Seen(JToken a)
    {
        return Int((string)a["sum_see"], 0);
    }

    /// <summary>
    /// ralviliomes：文章列表的一项
    /// </summary>
    static JToken ArticleMes(JObject all, JToken a)
    {
        string id = (string)a["id"];
        var o = Pick(a, "id");
        o["article_id"] = id;
        o["cat_name"] = CatName(all, (string)a["cat_id"]);
        o.Merge(Pick(a, "description", "title", "img", "sum_see"));
        o["url"] = Link("article", id);
        o.Merge(Pick(a, "add_time", "file_url"));
        o["lable_list"] = new JArray(Labels(all, a).Select(l => new JObject { ["name"] = l.Value, ["url"] = Link("tag", l.Key) }));
        return o;
    }

    static IEnumerable<KeyValuePair<string, string>> Labels(JObject all, JToken a)
    {
        JToken names = all["labels"];
        return (a["labels"] ?? new JArray()).Select(k => new KeyValuePair<string, string>((string)k, (string)names[(string)k]));
    }

    /// <summary>
    /// ralvilio：轮播、栏目、推荐（阅读最多的 4 篇）
    /// </summary>
    static JToken ArticleIndex(JObject all)
    {
        return new JObject
        {
            ["banner_list"] = new JArray(all["banners"].Select(b => Pick(b, "img", "url"))),
            ["cat_list"] = new JArray(all["cats"].Select(c =>
            {
                var o = Pick(c, "cat_id", "cat_name", "icon");
                o["url"] = Link("category", (string)c["cat_id"]);
                return o;
            })),
            ["recommend_list"] = new JArray(all["articles"].OrderByDescending(Seen).Take(4).Select(a => ArticleMes(all, a)))
        };
    }

    /// <summary>
    /// 文章列表：某栏目（catId 为 null 时全部）；type "2" 最热（阅读数），否则最新（日期）
    /// </summary>
    static JToken ArticleList(JObject all, string catId, string type, IQueryCollection q)
    {
        if (catId != null && CatName(all, catId) == null)
        {
            return null;
        }
        IEnumerable<JToken> list = all["articles"].Where(a => catId == null || (string)a["cat_id"] == catId);
        list = type == "2" ? list.OrderByDescending(Seen) : list.OrderByDescending(a => (string)a["add_time"], StringComparer.Ordinal);
        return List(list.Select(a => ArticleMes(all, a)), q);
    }

    /// <summary>
    /// shjarticle：正文 HTML、标签、同栏目相关文章（最多 3 篇）、文中商品（取商品表）
    /// </summary>
    static JToken ArticleInfo(JObject all, string id)
    {
        JToken a = Find(all["articles"], "id", id);
        if (a == null)
        {
            return null;
        }
        string catId = (string)a["cat_id"];
        var o = Pick(a, "id");
        o["article_id"] = id;
        o.Merge(Pick(a, "cat_id", "author"));
        o["author_email"] = all["authors"][(string)a["author"]];
        o.Merge(Pick(a, "article_type", "file_url", "description", "title"));
        o["cat_name"] = CatName(all, catId);
        o.Merge(Pick(a, "add_time", "content"));
        o["lable_list"] = new JArray(Labels(all, a).Select(l => new JObject { ["id"] = l.Key, ["name"] = l.Value, ["url"] = Link("tag", l.Key), ["content"] = l.Value }));
        o["relate_list"] = new JArray(all["articles"].Where(r => (string)r["cat_id"] == catId && (string)r["id"] != id)
            .OrderByDescending(Seen).Take(3).Select(r =>
            {
                var m = (JObject)ArticleMes(all, r);
                return Pick(m, "id", "article_id", "cat_name", "img", "title", "sum_see", "url", "add_time");
            }));
        JToken goods = StubServer.Data("tables/goods.json");
        o["goods_list"] = new JArray(((JObject)a["goods"] ?? new JObject()).Properties().Select(p =>
        {
            JToken g = goods.First(r => (string)r["goods_id"] == p.Name);
            return new JObject
            {
                ["id"] = p.Name, ["goods_img"] = g["images"], ["goods_name"] = g["name"], ["show_price"] = (string)g["sell_price"],
                ["goods_url"] = "https://www.shop.example/goods/index?id=" + p.Name, ["order_sales"] = p.Value
            };
        }));
        return o;
    }
    #endregion
}
