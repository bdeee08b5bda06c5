/*
 * X_Main starts the app: its Awake registers the instance, adds a BundleUpdate component to a new
 * object named update and requests uisplash.bin, and its Start attaches X_Loading, which continues
 * the bundle loading. X_SqlMgr answers select queries over a local SQLite database through
 * SqliteOPBase. Each query method builds its own SqliteOPBase and closes the connection before
 * returning, so no connection is shared between calls. Results are category ids or rows, goods
 * filtered by the entries of a GoodsMode, pages taken by offset and count, or single rows looked
 * up by id, with null when nothing matches.
 */
using System;
using System.Collections.Generic;
using static FurnitureMode;
using SQLite4Unity3d;
using System.Linq;
using UnityEngine;

public class X_Main : X_SingletonMonoBehaviour<X_Main>
{
    [SerializeField]
    string mainMgr = "Prefab/LoadMain";

    public override void Awake()
    {
        // Runs first so X_Main.Instance is set before any loading begins.
        base.Awake();
        AwakeLoad();
    }

    private void AwakeLoad()
    {
        var go = new GameObject();
        var g = go.AddComponent<BundleUpdate>();
        go.name = "update";
        BundleUpdate.LoadAsync("uisplash.bin", true, false, null);
    }

    void Start()
    {
        // Adds X_Loading only when the object lacks one, so a prefab that already carries it does
        // not get a duplicate.
        if (GetComponent<X_Loading>() == null)
        {
            gameObject.AddComponent<X_Loading>();
        }
        Debug.Log("X_Main Started");
    }
}

public class X_SqlMgr : X_SingletonMonoBehaviour<X_SqlMgr>
{
    void Start()
    {
    }

    /// <summary>
    /// 检查是否有数据库
    /// </summary>
    /// <returns></returns>
    public bool CheckData()
    {
        // Unlike the other methods, this constructs SqliteOPBase with false and calls Connect only
        // after CheckDatabaseHas reports a database, so the result is true only when the database
        // exists and the model_category table query returns non-null.
        var sql = new SqliteOPBase(false);
        bool result = sql.CheckDatabaseHas();
        if (result)
        {
            sql.Connect();
            var categorys = sql._connection.Table<model_category>();
            if (categorys == null)
            {
                result = false;
            }
            sql._connection.Close();
        }
        return result;
    }

    public model_category GetCategoryById_S(int id)
    {
        var sql = new SqliteOPBase(true);

        // The int id is concatenated into the SQL; only rows with status above zero count, and the
        // first match is returned, or null when none.
        string query = "select * from model_category where category_id = " + id + " and  status > 0";
        var categorys = sql._connection.Query<model_category>(query);
        sql._connection.Close();

        if (categorys.Count > 0)
        {
            return categorys[0];
        }

        return null;
    }

    public List<int> GetGoodsCategoryType(string conf_name = "goodsCategory")
    {
        var result = new List<int>();

        string query = "select * from model_client_conf where conf_name = ? and status > 0";

        var sql = new SqliteOPBase(true);
        List<model_client_conf> list = sql._connection.Query<model_client_conf>(query, conf_name);
        if (list.Count > 0)
        {
            // Takes conf_value of the first matching row; empty pieces are dropped, so "3,,7,"
            // yields [3, 7], and int.Parse throws on any non-numeric piece.
            var datas = list[0].conf_value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < datas.Length; i++)
            {
                result.Add(int.Parse(datas[i]));
            }
        }
        sql._connection.Close();

        return result;
    }

    public List<model_category> GetGoodsCategoryTypeToCat(string conf_name = "goodsCategory")
    {
        // Keeps the model_category rows whose id appears in the configured list; the result
        // follows table order, not list order, and ignores status.
        var types = GetGoodsCategoryType(conf_name);
        var result = new List<model_category>();
        var sql = new SqliteOPBase(true);
        var categorys = sql._connection.Table<model_category>();
        if (categorys != null)
        {
            foreach (var item in categorys)
            {
                if (types.Contains(item.category_id))
                {
                    result.Add(item);
                }
            }
        }
        sql._connection.Close();

        return result;
    }

    /// <summary>
    /// Only the keys of dic are tested; its string values play no part.
    /// </summary>
    public List<model_category> GetCategoryByDicKey(Dictionary<int, string> dic)
    {
        var result = new List<model_category>();
        var sql = new SqliteOPBase(true);
        var categorys = sql._connection.Table<model_category>();
        if (categorys != null)
        {
            foreach (var item in categorys)
            {
                if (dic.ContainsKey(item.category_id))
                {
                    result.Add(item);
                }
            }
        }
        sql._connection.Close();
        return result;
    }

    public List<int> GetAllCategoryToInt(int id = 2) {
        // Keeps categories of the given category_type whose status is above zero and whose name is
        // not blank after trimming, returning just their ids.
        var query = "select * from model_category where category_type = " + id+ " and status > 0 and trim(category_name) != ''";

        var result = new List<int>();
        var sql = new SqliteOPBase(true);
        List<model_category> list = sql._connection.Query<model_category>(query);
        if (list.Count > 0)
        {
            for (var i = 0; i < list.Count; i++)
            {
                result.Add(list[i].category_id);
            }
        }
        sql._connection.Close();

        return result;
    }
    public List<model_category> GetAllCategoryToCat(int id = 2) {
        // Same filter as GetAllCategoryToInt, but returns the whole rows.
        var query = "select * from model_category where category_type = " + id + " and status > 0 and trim(category_name) != ''";

        var result = new List<model_category>();
        var sql = new SqliteOPBase(true);
        List<model_category> list = sql._connection.Query<model_category>(query);
        if (list.Count > 0)
        {
            for (var i = 0; i < list.Count; i++)
            {
                result.Add(list[i]);
            }
        }
        sql._connection.Close();

        return result;
    }
    /// <summary>
    /// Each filter entry in GoodsMode adds one to sign and takes it back when the item passes, so
    /// sign ends at zero only if every filter passes. Example: with Space holding values and Style
    /// empty, an item matching on space goes +1-1 and on style +1-1, leaving 0, so it is kept.
    /// </summary>
    public List<model_goods> GetGoodsListByType(GoodsMode _goodsMode)
    {
        var result = new List<model_goods>();
        var sql = new SqliteOPBase(true);
        var goodses = sql._connection.Table<model_goods>();
        if (goodses != null)
        {
            List<int> goodsTypeIds = new List<int>();
            if (_goodsMode.goodsMode.ContainsKey(GoodsType.GoodsType))
            {
                // Collects the descendants of the selected categories, then the descendants of
                // those, so ids picked at parent level also reach the goods filed under their
                // children.
                goodsTypeIds = GetCategoryByParentId(_goodsMode.goodsMode[GoodsType.GoodsType]);

                //GetCategoryByParentId为子家具类型ID的集合，该方法父级无效
                //在自定义分类中父级家具类型无法区分，将其作为子类。处理为使父级的查询也起作用

                var goodsTypeChildIds = GetCategoryByParentId(goodsTypeIds);

                goodsTypeIds.AddRange(goodsTypeChildIds);
            }

            foreach (var item in goodses)
            {
                // Only negative status is skipped; status 0 goods stay, unlike the category
                // queries, which require status above zero.
                if (item.status < 0)
                {
                    continue;
                }

                var spaces = new string[0];
                var styles = new string[0];
                var mats = new string[0];

                // Space, style and material are comma-separated lists; an invalid field stays an
                // empty array for the matching below.
                if (item.space.IsValid())
                {
                    spaces = item.space.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                }

                if (item.style.IsValid())
                {
                    styles = item.style.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                }

                if (item.material.IsValid())
                {
                    mats = item.material.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                }

                int sign = 0;
                foreach (var it in _goodsMode.goodsMode)
                {
                    switch (it.Key)
                    {
                        case GoodsType.Space:
                            sign++;
                            // A filter with no values always passes; otherwise the item passes
                            // when RectTool.Intersect returns true for the filter values and its
                            // split space list.
                            if (RectTool.Intersect(it.Value, spaces.ToList()) || it.Value.Count == 0)
                            {
                                sign--;
                            }
                            break;
                        case GoodsType.Style:
                            sign++;
                            if (RectTool.Intersect(it.Value, styles.ToList()) || it.Value.Count == 0)
                            {
                                sign--;
                            }
                            break;
                        case GoodsType.GoodsType:
                            sign++;
                            if (goodsTypeIds.Contains(item.goods_type) || it.Value.Count == 0)
                            {
                                sign--;
                            }
                            break;
                        case GoodsType.Brand:
                            sign++;
                            // && binds tighter than ||, so int.Parse runs only on a valid brand,
                            // and an empty brand filter passes even goods without a brand.
                            if (item.brand.IsValid() && it.Value.Contains(int.Parse(item.brand)) || it.Value.Count == 0)
                            {
                                sign--;
                            }
                            break;
                        case GoodsType.Mat:
                            sign++;
                            if (RectTool.Intersect(it.Value, mats.ToList()) || it.Value.Count == 0)
                            {
                                sign--;
                            }
                            break;
                        // Keys not listed here leave sign unchanged and so never exclude an item.
                        default:
                            break;
                    }
                }

                // A search adds one more condition: the goods name must contain SearchStr,
                // compared case-sensitively.
                if (_goodsMode.Searched)
                {
                    sign++;

                    if (item.name.Contains(_goodsMode.SearchStr))
                    {
                        sign--;
                    }
                }

                if (sign == 0)
                {
                    result.Add(item);
                }
            }
        }
        if (_goodsMode.Searched)
        {
            var list = new List<model_goods>();

            for (var i = 0; i < result.Count; i++)
            {
                if (result[i].name.Contains(_goodsMode.SearchStr))
                {
                    list.Add(result[i]);
                }
            }
            sql._connection.Close();
            return list;
        }
        else
        {
            sql._connection.Close();

            return result;
        }
    }

    public List<int> GetCategoryByParentId(List<int> parentIds)
    {
        var result = new List<int>();
        var sql = new SqliteOPBase(true);
        var categorys = sql._connection.Table<model_category>();
        if (categorys != null)
        {
            // Each active category whose id is in parentIds contributes every category whose
            // category_path starts with its own path, itself included. Example: a parent with path
            // P yields P and any path P followed by more text. Ids are added once each, and the
            // matched descendants are not filtered by status.
            foreach (var item in categorys)
            {
                if (parentIds.Contains(item.category_id) && item.status > 0)
                {
                    var rs = sql._connection.Query<model_category>("select * from model_category where category_path like ?", item.category_path + "%");
                    for (var i = 0; i < rs.Count; i++)
                    {
                        if (!result.Contains(rs[i].category_id))
                        {
                            result.Add(rs[i].category_id);
                        }
                    }
                }
            }
        }
        sql._connection.Close();

        return result;
    }

    public List<kanjiames> GetKabjiaList(int startid = 0, int count = 10)
    {
        var result = new List<kanjiames>();
        var sql = new SqliteOPBase(true);
        var data = sql._connection.Table<kanjiamest>();
        if (data != null)
        {
            // k counts every row read, so rows with index startid through startid+count-1 are
            // returned; startid 10 and count 10 give rows 10 to 19. Count must be positive: with
            // count 0 and startid above 0 the loop breaks empty on the first row, and with startid
            // 0 it returns every row.
            int k = 0;
            foreach (var item in data)
            {
                if (k >= startid)
                {
                    result.Add(kanjiames.Rect(item));
                }

                if (result.Count == count)
                {
                    break;
                }
                k++;
            }

        }
        sql._connection.Close();

        return result;
    }

    public List<authorPcase> GetKabjiaAuthorPList(int startid = 0, int count = 10)
    {
        var result = new List<authorPcase>();
        var sql = new SqliteOPBase(true);
        var data = sql._connection.Table<authorpcaset>();
        if (data != null)
        {
            // Same offset-and-count paging as GetKabjiaList, with each authorpcaset row converted
            // by authorPcase.Rect.
            int k = 0;
            foreach (var item in data)
            {
                if (k >= startid)
                {
                    result.Add(authorPcase.Rect(item));
                }

                if (result.Count == count)
                {
                    break;
                }
                k++;
            }

        }
        sql._connection.Close();

        return result;
    }

    public List<authorCcase> GetKabjiaAuthorCList(int startid = 0, int count = 10)
    {
        var result = new List<authorCcase>();
        var sql = new SqliteOPBase(true);
        var data = sql._connection.Table<authorccaset>();
        if (data != null)
        {
            // Same offset-and-count paging as GetKabjiaList, with each authorccaset row converted
            // by authorCcase.Rect.
            int k = 0;
            foreach (var item in data)
            {
                if (k >= startid)
                {
                    result.Add(authorCcase.Rect(item));
                }

                if (result.Count == count)
                {
                    break;
                }
                k++;
            }

        }
        sql._connection.Close();

        return result;
    }

    public kanjiacase GetKabjiaCase(string id)
    {
        // Matches on d_id rather than id; the first row is converted together with its own id
        // column.
        string query = "select * from kanjiacaset where d_id = ?";
        var sql = new SqliteOPBase(true);
        List<kanjiacaset> data = sql._connection.Query<kanjiacaset>(query, id);
        sql._connection.Close();
        if (data != null && data.Count > 0)
        {
            return kanjiacase.Rect(data[0], data[0].id);
        }

        return null;
    }

    public authorpersonal GetKabjiaAuthorpersonal(string id)
    {
        // Returns the first authorpersonal row with this id, or null when none exists.
        string query = "select * from authorpersonal where id = ?";
        var sql = new SqliteOPBase(true);
        List<authorpersonal> data = sql._connection.Query<authorpersonal>(query, id);
        sql._connection.Close();
        if (data != null && data.Count > 0)
        {
            return data[0];
        }

        return null;
    }

    public authorcompany GetKabjiaAuthorcompany(string id)
    {
        // Returns the first authorcompany row with this id, or null when none exists.
        string query = "select * from authorcompany where id = ?";
        var sql = new SqliteOPBase(true);
        List<authorcompany> data = sql._connection.Query<authorcompany>(query, id);
        sql._connection.Close();
        if (data != null && data.Count > 0)
        {
            return data[0];
        }

        return null;
    }

    public ralviliot GetRalviLio()
    {
        // Always reads the single row with id 0.
        string query = "select * from ralviliot where id = 0";
        var sql = new SqliteOPBase(true);
        List<ralviliot> data = sql._connection.Query<ralviliot>(query);
        sql._connection.Close();
        if (data != null && data.Count > 0)
        {
            return data[0];
        }

        return null;
    }

    /// <summary>
    /// An invalid catname matches every row. As in the other paged lists, k counts the matching
    /// rows before this one, so startid is a zero-based offset among them.
    /// </summary>
    public List<ralviliomes> GetRalviLioListByCat(string catname, int startid = 0, int count = 10)
    {
        var result = new List<ralviliomes>();
        var sql = new SqliteOPBase(true);
        var data = sql._connection.Table<ralviliomest>();
        if (data != null)
        {
            int k = 0;
            foreach (var item in data)
            {
                // Once count rows are collected the loop breaks before k advances, so later rows
                // are never read.
                if (item.cat_name == catname || !catname.IsValid())
                {
                    if (k >= startid)
                    {
                        result.Add(ralviliomes.Rect(item));
                    }

                    if (result.Count == count)
                    {
                        break;
                    }
                    k++;
                }
            }
        }
        sql._connection.Close();

        return result;
    }


    public shjarticle GetDrabevanCase(string id)
    {
        // Looks up shjarticlet by id and converts the first row through shjarticle.Rect, or
        // returns null.
        string query = "select * from shjarticlet where id = ?";
        var sql = new SqliteOPBase(true);
        List<shjarticlet> data = sql._connection.Query<shjarticlet>(query, id);
        sql._connection.Close();
        if (data != null && data.Count > 0)
        {
            return shjarticle.Rect(data[0]);
        }

        return null;
    }

}
