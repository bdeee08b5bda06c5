/*
 * Serves as the app's read and write layer over a local SQLite database accessed through
 * SQLite4Unity3d, covering goods, categories, samples and sample rooms, houses, ads, orders,
 * client config rows and regions. Every method opens its own SqliteOPBase, works through its
 * _connection and closes it before returning, so no connection or cached data is shared between
 * calls and they can run in any order. Lookups take one of two routes: Table<T>() reads every row
 * and filters in C#, or Query<T>() runs SQL with a where clause; methods suffixed _S use the SQL
 * route with status > 0. Status rules differ between methods: some keep status >= 0 rows, others
 * only status > 0, and some apply no status check. A few methods call others here (GetDefaultMat,
 * GetAllSingleSampleRoom, both GetGoodsListByType overloads), and writes go through
 * InsertOrReplace or Delete followed by Commit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using SQLite4Unity3d;
using UnityEngine;

/// <summary>
/// Declares no fields, so all state lives in the database and in the UserDataMgr values read by the
/// member-specific lookups; the instance comes from SingletonMonoBehaviour&lt;SqlMgr&gt;.
/// </summary>
public class SqlMgr : SingletonMonoBehaviour<SqlMgr>
{
    /// <summary>
    /// Returns true only when model_category holds at least one row. Count() on the table query
    /// runs a count in the database, and any exception it throws is caught and turned into false
    /// instead of propagating.
    /// </summary>
    public bool CheckData()
    {
        var flag = true;
        // The connection and table query are created outside the try, so a failure there
        // propagates to the caller; only the counting step is guarded.
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_category>();
        try
        {
            if (query == null || query.Count() < 1)
                flag = false;
        }
        catch
        {
            flag = false;
        }

        // Runs after the try/catch, so the connection is closed whether counting succeeded or
        // threw.
        dbBase._connection.Close();
        return flag;
    }

    /// <summary>
    /// Scans every ad row and keeps those whose plug_ad_adtypeid equals id. There is no status
    /// check, so inactive ads are returned too; no match gives an empty list.
    /// </summary>
    public List<model_plug_ad> GetAdAll(int id)
    {
        var resultList = new List<model_plug_ad>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_plug_ad>();
        if (query != null)
            foreach (var model in query)
                if (model.plug_ad_adtypeid == id)
                    resultList.Add(model);
        dbBase._connection.Close();
        return resultList;
    }

    /// <summary>
    /// Keeps rows where both community_id and parent_id match exactly; parentId defaults to 0.
    /// Results keep table order, and no status filter applies.
    /// </summary>
    public List<community_building_config> GetCommunityBuilingConfigByParentId(int communityId, int parentId = 0)
    {
        var resultList = new List<community_building_config>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<community_building_config>();
        if (query != null)
            foreach (var model in query)
                if (model.community_id == communityId && model.parent_id == parentId)
                    resultList.Add(model);
        dbBase._connection.Close();
        return resultList;
    }

    /// <summary>
    /// Unlike most single-row lookups here, a missing id yields a freshly constructed
    /// community_building_config rather than null, so callers cannot detect a miss by a null check.
    /// The first matching row wins.
    /// </summary>
    public community_building_config GetCommunityBuilingConfigById(int id)
    {
        var result = new community_building_config();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<community_building_config>();
        if (query != null)
            foreach (var model in query)
                if (model.community_building_config_id == id)
                {
                    result = model;
                    break;
                }

        dbBase._connection.Close();
        return result;
    }

    /// <summary>
    /// In-memory scan that returns the first row with the given goods_id regardless of status, so
    /// inactive goods are found here but not by GetGoodsById_S. Returns null when no row matches.
    /// </summary>
    public model_goods GetGoodsById(int id)
    {
        model_goods result = null;
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_goods>();
        if (query != null)
            foreach (var model in query)
                if (model.goods_id == id)
                {
                    result = model;
                    break;
                }

        dbBase._connection.Close();
        return result;
    }
    /// <summary>
    /// The int id is concatenated into the SQL; for id 42 the text is "select * from model_goods
    /// where goods_id = 42 and  status &gt; 0". The connection is closed before the result is
    /// inspected, which works because Query returns a materialized list. Returns the first row or
    /// null.
    /// </summary>
    public model_goods GetGoodsById_S(int id)
    {
        var dbBase = new SqliteOPBase(true);
        var sql = "select * from model_goods where goods_id = " + id + " and " + " status > 0";
        var query = dbBase._connection.Query<model_goods>(sql);
        dbBase._connection.Close();
        if (query.Count > 0)
            return query[0];
        return null;
    }

    public model_goods GetGoodsByCode(string code)
    {
        var dbBase = new SqliteOPBase(true);
        // The code value is passed separately and bound to the ? placeholder by the library rather
        // than spliced into the text.
        var sql = "select * from model_goods where code = ?" + " and " + " status > 0";
        var query = dbBase._connection.Query<model_goods>(sql, code);
        dbBase._connection.Close();
        if (query.Count > 0)
            return query[0];
        return null;
    }

    /// <summary>
    /// status &gt;= 0 keeps status 0 rows as well. goods_type and goods_type_child must both match
    /// exactly; string == is used, so a null typeChildren matches only rows whose child column is
    /// also null.
    /// </summary>
    public List<model_goods> GetGoodsDataBy(int type, string typeChildren)
    {
        var resultList = new List<model_goods>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_goods>();
        if (query != null)
            foreach (var model in query)
                if (model.status >= 0 && model.goods_type == type && model.goods_type_child == typeChildren)
                    resultList.Add(model);
        dbBase._connection.Close();

        return resultList;
    }

    /// <summary>
    /// Keeps only panoramas with status &gt; 0, in table order.
    /// </summary>
    public List<model_panorama> GetAllPanorama()
    {
        var resultList = new List<model_panorama>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_panorama>();
        if (query != null)
            foreach (var model in query)
                if (model.status > 0)
                    resultList.Add(model);
        dbBase._connection.Close();
        return resultList;
    }

    /// <summary>
    ///     嵌入户型首页中的商品
    /// </summary>
    /// <param name="ids"></param>
    /// <param name="clamp">为0时 不限制</param>
    /// <param name="isJingXuan">是否精选</param>
    /// <returns></returns>
    public List<model_goods> GetGoodsByTypeIds(List<int> ids, int clamp = 0, bool isJingXuan = false)
    {
        // A row is kept when its status is >= 0, its goods_type is in ids, and, when isJingXuan is
        // true, its is_boutique flag is set. Results follow table order, not the order of ids.
        var resultList = new List<model_goods>();
        var dbBase = new SqliteOPBase(true);
        if (dbBase != null)
        {
            var query = dbBase._connection.Table<model_goods>();
            if (query != null)
                foreach (var model in query)
                    if (model.status >= 0)
                    {
                        if (isJingXuan && !model.is_boutique)
                            continue;
                        if (ids.Contains(model.goods_type))
                        {
                            resultList.Add(model);
                            // With clamp 3 the method returns as soon as the third match is added,
                            // closing the connection first because this path skips the final
                            // Close. clamp 0 never stops early, and a negative clamp never equals
                            // a count, so it also returns every match.
                            if (clamp != 0 && resultList.Count == clamp)
                            {
                                dbBase._connection.Close();
                                return resultList;
                            }
                        }
                    }
        }

        dbBase._connection.Close();
        return resultList;
    }

    /// <summary>
    /// i picks the flag column: 0 uses is_preferential, 1 is_new and 2 is_hot, each combined with
    /// status &gt; 0.
    /// </summary>
    public List<model_goods> GetGoodsBySelect(int i = 0)
    {
        var dbBase = new SqliteOPBase(true);
        var sql = "";
        switch (i)
        {
            //精选
            case 0:
                sql = "select * from model_goods where is_preferential = 1" + " and " + " status > 0";
                break;
            //新品
            case 1:
                sql = "select * from model_goods where is_new = 1" + " and " + " status > 0";
                break;
            //热销
            case 2:
                sql = "select * from model_goods where is_hot = 1" + " and " + " status > 0";
                break;
        }

        // Query materializes the rows into a list before Close, so the returned list stays usable
        // after the connection is gone.
        var query = dbBase._connection.Query<model_goods>(sql);
        dbBase._connection.Close();
        return query;
    }

    /// <summary>
    /// Each case builds a LIKE pattern around one fixed category id searched inside the
    /// comma-separated space column; case 2, for example, produces "select * from model_goods where
    /// space like '%338%' and  status &gt; 0".
    /// </summary>
    public List<model_goods> GetGoodsBySelect_Space(int i = 0)
    {
        var dbBase = new SqliteOPBase(true);
        var sql = "";
        switch (i)
        {
            //客厅
            case 0:
                sql = "select * from model_goods where space like " + "'%" + 3 + "%'" + " and " + " status > 0";
                break;
            //餐厅
            case 1:
                sql = "select * from model_goods where space like " + "'%" + 4 + "%'" + " and " + " status > 0";
                break;
            //书房
            case 2:
                sql = "select * from model_goods where space like " + "'%" + 338 + "%'" + " and " + " status > 0";
                break;
            //卧室
            case 3:
                sql = "select * from model_goods where space like " + "'%" + 11 + "%'" + " and " + " status > 0";
                break;
        }

        var query = dbBase._connection.Query<model_goods>(sql);
        dbBase._connection.Close();
        return query;
    }

    /// <summary>
    /// Returns all goods with status &gt; 0. A call with no arguments binds to this parameterless
    /// overload, not to the overload whose except parameter is optional.
    /// </summary>
    public List<model_goods> GetGoodsList()
    {
        var resultList = new List<model_goods>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_goods>();
        if (query != null)
            foreach (var model in query)
                if (model.status > 0)
                    resultList.Add(model);
        dbBase._connection.Close();

        return resultList;
    }

    /// <summary>
    /// Reached only when an argument is passed, even a literal null. A null except keeps every
    /// active row; otherwise rows whose goods_type is in except are dropped.
    /// </summary>
    public List<model_goods> GetGoodsList(List<int> except = null)
    {
        var resultList = new List<model_goods>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_goods>();
        if (query != null)
            foreach (var model in query)
                if (model.status > 0)
                    if (except == null || !except.Contains(model.goods_type))
                        resultList.Add(model);
        dbBase._connection.Close();

        return resultList;
    }

    /// <summary>
    /// Returns an empty list without opening the database when code fails IsValid. Otherwise it
    /// returns every active row with that code, bound as a parameter, so several rows can come
    /// back.
    /// </summary>
    public List<model_goods> GetGoodsListByCode(string code)
    {
        var resultList = new List<model_goods>();
        if (!code.IsValid())
            return resultList;

        var dbBase = new SqliteOPBase(true);
        var sql = "select * from model_goods where code = ?" + " and " + " status > 0";
        resultList = dbBase._connection.Query<model_goods>(sql, code);
        dbBase._connection.Close();
        return resultList;
    }

    /// <summary>
    /// A null childType ignores goods_type_child. Any non-null value, including an empty string,
    /// must equal the column exactly. Both branches require status &gt; 0 and a matching
    /// goods_type.
    /// </summary>
    public List<model_goods> GetGoodsListByGoodsType(int type, string childType = null)
    {
        var resultList = new List<model_goods>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_goods>();
        if (query != null)
            foreach (var model in query)
                if (childType == null)
                {
                    if (model.status > 0 && model.goods_type == type)
                        resultList.Add(model);
                }
                else
                {
                    if (model.status > 0 && model.goods_type == type && model.goods_type_child == childType)
                        resultList.Add(model);
                }

        dbBase._connection.Close();
        return resultList;
    }

    // 通过家具类型找商品Wall
    public List<model_goods> GetGoodsListByType(GoodsMode _goodsMode)
    {
        // Each key in _goodsMode.goodsMode is one filter criterion whose value is a list of ids. A
        // row passes only when every present criterion is met or has an empty list, and, when
        // Searched is set, when its name contains SearchStr.
        var resultList = new List<model_goods>();

        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_goods>();
        if (query != null)
        {
            // For a GoodsType criterion the id list is expanded with GetCategoryByParentId into
            // the categories whose path starts with each listed category's path. That result is
            // then expanded a second time and appended. Ids can repeat, but the list is only used
            // with Contains. Each expansion opens a second connection while this method's own
            // connection is still open.
            var GoodsCategoryChilds = new List<int>();
            if (_goodsMode.goodsMode.ContainsKey(FurnitureMode.GoodsType.GoodsType))
            {
                GoodsCategoryChilds =
                    GetCategoryByParentId(_goodsMode.goodsMode[FurnitureMode.GoodsType.GoodsType]);
                var CategoryChilds = GetCategoryByParentId(GoodsCategoryChilds);
                GoodsCategoryChilds.AddRange(CategoryChilds);
            }

            foreach (var model in query)
                if (model.status >= 0)
                {
                    // When a column fails IsValid, its array stays empty, and the Space, Style and
                    // Mat checks receive an empty list.
                    var strSpaces = new string[] { };
                    var strStyles = new string[] { };
                    var strMaterials = new string[] { };
                    if (model.space.IsValid())
                        strSpaces = model.space.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
                    if (model.style.IsValid())
                        strStyles = model.style.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
                    if (model.material.IsValid())
                        strMaterials = model.material.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
                    // Each criterion adds one and takes it back when satisfied. With filters Space
                    // [3] and Style [] and a row space "3,5": Space goes to 1, then back to 0 when
                    // RectTool.Intersect reports a match; Style goes to 1, then back to 0 because
                    // its list is empty. The count ends at 0 and the row is kept.
                    var iFalseCount = 0;
                    foreach (var kv in _goodsMode.goodsMode)
                        switch (kv.Key)
                        {
                            case FurnitureMode.GoodsType.Space:
                                iFalseCount++;
                                if (RectTool.Intersect(kv.Value, strSpaces.ToList()) || kv.Value.Count == 0)
                                    iFalseCount--;
                                break;
                            case FurnitureMode.GoodsType.Style:
                                iFalseCount++;
                                if (RectTool.Intersect(kv.Value, strStyles.ToList()) || kv.Value.Count == 0)
                                    iFalseCount--;
                                break;
                            case FurnitureMode.GoodsType.GoodsType:
                                iFalseCount++;
                                if (GoodsCategoryChilds.Contains(model.goods_type) || kv.Value.Count == 0)
                                    iFalseCount--;
                                break;
                            case FurnitureMode.GoodsType.Brand:
                                iFalseCount++;
                                // brand is stored as text and parsed to int, so a non-numeric
                                // brand with a non-empty Brand filter throws FormatException. A
                                // brand that fails IsValid passes only when the filter list is
                                // empty.
                                if (model.brand.IsValid() && kv.Value.Contains(int.Parse(model.brand)) ||
                                    kv.Value.Count == 0)
                                    iFalseCount--;
                                break;
                            case FurnitureMode.GoodsType.Mat:
                                iFalseCount++;
                                if (RectTool.Intersect(kv.Value, strMaterials.ToList()) || kv.Value.Count == 0)
                                    iFalseCount--;
                                break;
                        }

                    // Search adds one more criterion: the name must contain SearchStr.
                    // string.Contains is ordinal and case-sensitive.
                    if (_goodsMode.Searched)
                    {
                        iFalseCount++;
                        if (model.name.Contains(_goodsMode.SearchStr))
                            iFalseCount--;
                    }

                    // Zero means every criterion that was counted has been cancelled.
                    if (iFalseCount == 0)
                        resultList.Add(model);
                }
        }

        // Both return paths close the connection opened at the start of the method.
        if (_goodsMode.Searched)
        {
            var sList = new List<model_goods>();
            for (var x = 0; x < resultList.Count; x++)
                if (resultList[x].name.Contains(_goodsMode.SearchStr))
                    sList.Add(resultList[x]);
            dbBase._connection.Close();
            return sList;
        }

        dbBase._connection.Close();
        return resultList;
    }

    // 按mode搜索货品
    public List<model_goods> GetGoodsListByMode(GoodsMode _goodsMode)
    {
        // Returns goods whose name contains SearchStr, followed by goods linked to any category
        // whose name contains it. The links are through the style or space text or through an
        // equal goods_type or brand. No status filter is applied anywhere.
        var dbBase = new SqliteOPBase(true);
        var command = new SQLiteCommand(dbBase._connection);
        // SearchStr is wrapped in % and bound as a parameter. An empty SearchStr gives "%%", which
        // matches every row with a non-null name.
        var query1 = dbBase._connection.Query<model_goods>("select * from model_goods where name like ?",
            "%" + _goodsMode.SearchStr + "%");
        var query2 = dbBase._connection.Query<model_category>(
            "select * from model_category where category_name like ?", "%" + _goodsMode.SearchStr + "%");
        var list = new List<model_goods>(); //包含分类名的货品列表
        // Runs four queries for each matching category and merges each result through AddGoods, so
        // a good that is reached by more than one route appears once in list.
        for (var j = 0; j < query2.Count; j++)
        {
            // One SQLiteCommand is reused, and only its CommandText changes between queries. For
            // category_id 12 the first query is "select * from model_goods where style like
            // '%12%'".
            command.CommandText = "select * from model_goods where style like " + "'%" + query2[j].category_id + "%'";
            var query4 = command.ExecuteQuery<model_goods>();
            list = AddGoods(list, query4);
            command.CommandText = "select * from model_goods where space like " + "'%" + query2[j].category_id + "%'";
            var query5 = command.ExecuteQuery<model_goods>();
            list = AddGoods(list, query5);
            command.CommandText = "select * from model_goods where goods_type = " + query2[j].category_id;
            var query6 = command.ExecuteQuery<model_goods>();
            list = AddGoods(list, query6);
            command.CommandText = "select * from model_goods where brand = " + query2[j].category_id;
            var query7 = command.ExecuteQuery<model_goods>();
            list = AddGoods(list, query7);
        }

        // Name matches come first; category matches are appended only when their goods_id is not
        // already among the name matches.
        query1 = AddGoods(query1, list);
        dbBase._connection.Close();
        return query1;
    }

    /// <summary>
    /// Collects the ids of categories whose category_path contains str anywhere. It then keeps
    /// goods with status &gt;= 0 whose goods_type is one of those ids. An empty str yields "%%" and
    /// so selects every category with a non-null path.
    /// </summary>
    public List<model_goods> GetGoodsListByTypePath(string str)
    {
        var resultList = new List<model_goods>();
        var dbBase = new SqliteOPBase(true);
        var query1 = dbBase._connection.Query<model_category>(
            "select * from model_category where category_path like ?", "%" + str + "%");
        var list = new List<int>();
        for (var j = 0; j < query1.Count; j++)
        {
            list.Add(query1[j].category_id);
        }

        var query = dbBase._connection.Table<model_goods>();
        if (query != null)
            foreach (var model in query)
                if (model.status >= 0)
                {
                    if (list.Contains(model.goods_type))
                        resultList.Add(model);
                }


        dbBase._connection.Close();
        return resultList;
    }

    /// <summary>
    /// Returns a new list, leaving both inputs unchanged: all of list0 in order, then each list1
    /// entry whose goods_id is absent from list0. Entries are checked only against list0, so an id
    /// repeated within list1 is added each time. The cost is list0.Count × list1.Count comparisons.
    /// </summary>
    private List<model_goods> AddGoods(List<model_goods> list0, List<model_goods> list1)
    {
        var ResList = new List<model_goods>();
        ResList.AddRange(list0); //先把货品list0加进去，然后比较，符合条件的剔除（去重）
        for (var j = 0; j < list1.Count; j++)
        {
            var isExit = false;
            for (var i = 0; i < list0.Count; i++)
                if (list1[j].goods_id == list0[i].goods_id)
                {
                    isExit = true;
                    break;
                }

            if (!isExit)
                ResList.Add(list1[j]);
        }

        return ResList;
    }


    // 通过家具类型找商品
    public List<model_goods> GetGoodsListByType(FurnitureGoodsMode furnitureGoodsMode)
    {
        // When Searched is false, the method filters the whole goods table itself. Otherwise it
        // filters the name matches from GetGoodsListBySearch, which opens and closes its own
        // connection, so this branch opens none of its own. Both branches apply the same three
        // criteria.
        var resultList = new List<model_goods>();
        if (!furnitureGoodsMode.Searched)
        {
            var dbBase = new SqliteOPBase(true);
            var query = dbBase._connection.Table<model_goods>();
            if (query != null)
                foreach (var model in query)
                    if (model.status >= 0)
                    {
                        // A null space or style column counts as empty, as in the overload above.
                        var space = (model.space ?? "").Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries).ToList();
                        var style = (model.style ?? "").Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries).ToList();
                        // goods_type is an int, so its text splits into exactly one entry, "15"
                        // for 15. goodsTypes.Count is therefore never 0, and the GoodsType check
                        // passes only on an equal decimal text or an empty criterion.
                        var goodsType = model.goods_type;
                        var goodsTypes = goodsType.ToString().Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries)
                            .ToList();
                        // The nested ifs form an AND of three criteria. Each passes when the row's
                        // list contains the criterion, when the row's list is empty, or when the
                        // criterion is "". With Space "3", a row space "3,12" passes because
                        // ["3","12"] contains "3", while a row space "13" fails.
                        if (space.Contains(furnitureGoodsMode.Space) || space.Count == 0 ||
                            furnitureGoodsMode.Space == "")
                            if (style.Contains(furnitureGoodsMode.Style) || style.Count == 0 ||
                                furnitureGoodsMode.Style == "")
                                if (goodsTypes.Contains(furnitureGoodsMode.GoodsType) || goodsTypes.Count == 0 ||
                                    furnitureGoodsMode.GoodsType == "")
                                    resultList.Add(model);
                    }

            dbBase._connection.Close();
        }
        else
        {
            // Candidates are already limited to status >= 0 and to names containing SearchName;
            // only the space, style and type checks follow.
            var list = GetGoodsListBySearch(furnitureGoodsMode.SearchName);
            for (var x = 0; x < list.Count; x++)
            {
                var space = (list[x].space ?? "").Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries).ToList();
                var style = (list[x].style ?? "").Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries).ToList();
                var goodsType = list[x].goods_type;
                var goodsTypes = goodsType.ToString().Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries)
                    .ToList();
                if (space.Contains(furnitureGoodsMode.Space) || space.Count == 0 || furnitureGoodsMode.Space == "")
                    if (style.Contains(furnitureGoodsMode.Style) || style.Count == 0 ||
                        furnitureGoodsMode.Style == "")
                        if (goodsTypes.Contains(furnitureGoodsMode.GoodsType) || goodsTypes.Count == 0 ||
                            furnitureGoodsMode.GoodsType == "")
                            resultList.Add(list[x]);
            }
        }

        return resultList;
    }

    // 通过搜索关键字找商品
    public List<model_goods> GetGoodsListBySearch(string str)
    {
        // Keeps rows with status >= 0 whose name contains str, using ordinal, case-sensitive
        // matching. An empty str is contained in every string, so it returns every such row.
        var resultList = new List<model_goods>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_goods>();
        if (query != null)
            foreach (var model in query)
                if (model.status >= 0 && model.name.Contains(str))
                    resultList.Add(model);
        dbBase._connection.Close();

        return resultList;
    }

    // 通过家具类型找商品，type=1 家具  2 空间 3 风格
    public List<model_category> GetCategoryList(int type)
    {
        // Keeps categories with status > 0 whose category_type equals type, in table order.
        var resultList = new List<model_category>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_category>();
        if (query != null)
            foreach (var model in query)
                if (model.status > 0 && model.category_type == type)
                    resultList.Add(model);

        dbBase._connection.Close();
        return resultList;
    }

    /// <summary>
    /// Collects the distinct goods_type_child values that pass IsValid among goods of the given
    /// goods_type, in first-seen order. There is no status filter, and each distinct check is a
    /// linear scan of the result.
    /// </summary>
    public List<string> GetCategoryChildList(int type)
    {
        var resultList = new List<string>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_goods>();
        if (query != null)
            foreach (var model in query)
                if (model.goods_type == type && model.goods_type_child.IsValid() &&
                    resultList.Contains(model.goods_type_child) == false)
                    resultList.Add(model.goods_type_child);

        dbBase._connection.Close();
        return resultList;
    }

    /// <summary>
    /// Keeps samples whose is_split is set and whose boutique is exactly 1, with no status check.
    /// </summary>
    public List<model_sample> GetAllSplitSample()
    {
        var resultList = new List<model_sample>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_sample>();
        if (query != null)
            foreach (var model in query)
                if (model.is_split && model.boutique == 1)
                    resultList.Add(model);
        dbBase._connection.Close();
        return resultList;
    }

    /// <summary>
    /// Returns null, not an empty list, when there are no split samples. Otherwise it returns the
    /// rooms whose sample_id belongs to one of them, and that list can still be empty.
    /// </summary>
    public List<model_sample_room> GetAllSingleSampleRoom()
    {
        // GetAllSplitSample opens and closes its own connection before this method opens one.
        var samples = GetAllSplitSample(); //所有单间样板
        if (samples.Count == 0)
            return null;
        var resultList = new List<model_sample_room>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_sample_room>();
        if (query != null)
            foreach (var model in query)
                for (var i = 0; i < samples.Count; i++)
                    if (model.sample_id == samples[i].sample_id)
                        resultList.Add(model);
        dbBase._connection.Close();

        return resultList;
    }

    // 所有广告
    public List<model_plug_ad> GetAdList()
    {
        // Returns every ad row without any filter, in table order.
        var resultList = new List<model_plug_ad>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_plug_ad>();
        if (query != null)
            foreach (var model in query)
                resultList.Add(model);

        dbBase._connection.Close();
        return resultList;
    }

    /// <summary>
    /// Returns the first category with the given id and status &gt; 0, closing the connection
    /// before the early return. When none matches, the method falls through to the final Close and
    /// returns null.
    /// </summary>
    public model_category GetCategoryById(int id)
    {
        var dbBase = new SqliteOPBase(true);
        if (dbBase != null)
        {
            var query = dbBase._connection.Table<model_category>();
            if (query != null)
                foreach (var model in query)
                    if (model.category_id == id && model.status > 0)
                    {
                        dbBase._connection.Close();
                        return model;
                    }
        }

        dbBase._connection.Close();
        return null;
    }

    /// <summary>
    /// Same result rule as GetCategoryById, but the id and status filters run in SQL and only the
    /// first returned row is used.
    /// </summary>
    public model_category GetCategoryById_S(int id)
    {
        var dbBase = new SqliteOPBase(true);
        var sql = "select * from model_category where category_id = " + id + " and " + " status > 0";
        var query = dbBase._connection.Query<model_category>(sql);
        dbBase._connection.Close();
        if (query.Count > 0)
            return query[0];
        return null;
    }

    /// <summary>
    /// Results follow table order, not the order of ids. A duplicated id in ids does not duplicate
    /// a category, because each row is visited once.
    /// </summary>
    public List<model_category> GetCategoryByIds(List<int> ids)
    {
        var resultList = new List<model_category>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_category>();
        if (query != null)
            foreach (var model in query)
                if (ids.Contains(model.category_id) && model.status > 0)
                    resultList.Add(model);
        dbBase._connection.Close();
        return resultList;
    }
    
    /// <summary>
    /// Returns the first company with that id and status &gt; 0 from the SQL query, or null.
    /// </summary>
    public model_company GetCompanyById_S(int id)
    {
        var dbBase = new SqliteOPBase(true);
        var sql = "select * from model_company where company_id = " + id + " and " + " status > 0";
        var query = dbBase._connection.Query<model_company>(sql);
        dbBase._connection.Close();
        if (query.Count > 0)
            return query[0];
        return null;
    }

    /// <summary>
    ///     嵌入户型首页中的商品
    /// </summary>
    /// <param name="count"></param>
    public List<model_goods> GetHomePageProductList(int count = 12)
    {
        // OrderBy on the table query is translated into an ORDER BY on goods_order, so rows arrive
        // sorted ascending. Only those with status > 0 are kept, in that order.
        var resultList = new List<model_goods>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_goods>().OrderBy(t => t.goods_order);
        if (query != null)
            foreach (var model in query)
                if (model.status > 0)
                    resultList.Add(model);

        dbBase._connection.Close();
        return resultList;
    }

    // 样板房案例
    public List<model_sample> GetSampleList(int boutique = 0)
    {
        // Rows come sorted by sample_order ascending, with ties broken by sample_id descending.
        // Samples that are drawn or preset, or that have status below 1, are skipped. boutique 1
        // additionally requires a boutique value above 0; any other argument keeps every remaining
        // sample.
        var resultList = new List<model_sample>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_sample>()
            .OrderBy(t => t.sample_order).ThenByDescending(x => x.sample_id);
        if (query != null)
            foreach (var model in query)
                if (model.is_draw == false && model.is_preset == false && model.status >= 1)
                    if (boutique == 1)
                    {
                        if (model.boutique > 0)
                            resultList.Add(model);
                    }
                    else
                    {
                        resultList.Add(model);
                    }

        dbBase._connection.Close();
        return resultList;
    }

    // 样板间  为sample_room的简称
    public List<model_sample_room> GetSampleroomList(int boutique = 0)
    {
        var list_sample_room = new List<model_sample_room>();
        var list_sample = new List<model_sample>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_sample>()
            .OrderBy(t => t.sample_order).ThenByDescending(x => x.sample_id);
        if (query != null)
            foreach (var model in query)
                if (model.is_draw == false && model.is_preset == false && model.status >= 1)
                    if (boutique == 1)
                    {
                        if (model.boutique > 0)
                            list_sample.Add(model);
                    }
                    else
                    {
                        list_sample.Add(model);
                    }

        // Runs one query per selected sample on the same connection, appending each sample's
        // active rooms, so the rooms follow the sample ordering above.
        foreach (var t in list_sample)
        {
            var sql = "select * from model_sample_room where sample_id = " + t.sample_id + " and " + " status > 0";
            var query2 = dbBase._connection.Query<model_sample_room>(sql);
            if (query2.Count > 0)
                list_sample_room.AddRange(query2);
        }

        dbBase._connection.Close();
        return list_sample_room;
    }

    public List<model_sample> GetMySampleList()
    {
        // Keeps active samples whose member_id equals the current account id held in
        // UserDataMgr.PlayerMemory.
        var resultList = new List<model_sample>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_sample>();
        if (query != null)
            foreach (var model in query)
                if (model.status > 0 && model.member_id == UserDataMgr.PlayerMemory.accountId)
                    resultList.Add(model);
        dbBase._connection.Close();
        return resultList;
    }

    public model_sample GetSample(int id)
    {
        // The loop does not break, so when several rows share the id the last one read wins. No
        // status check applies, and the result is null when nothing matches.
        model_sample sample = null;
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_sample>();
        if (query != null)
            foreach (var model in query)
                if (model.sample_id == id)
                    sample = model;
        dbBase._connection.Close();
        return sample;
    }

    /// <summary>
    /// SQL lookup for one sample with status &gt; 0; returns the first row or null.
    /// </summary>
    public model_sample GetSampleById_S(int id)
    {
        var dbBase = new SqliteOPBase(true);
        var sql = "select * from model_sample where sample_id = " + id + " and " + " status > 0";
        var query = dbBase._connection.Query<model_sample>(sql);
        dbBase._connection.Close();
        if (query.Count > 0)
            return query[0];
        return null;
    }

    /// <summary>
    /// SQL lookup for one house with status &gt; 0; returns the first row or null.
    /// </summary>
    public model_house GetHouseById_S(int id)
    {
        var dbBase = new SqliteOPBase(true);
        var sql = "select * from model_house where house_id = " + id + " and " + " status > 0";
        var query = dbBase._connection.Query<model_house>(sql);
        dbBase._connection.Close();
        if (query.Count > 0)
            return query[0];
        return null;
    }

    //获得会员自愿创建的房间
    public List<model_sample_room> GetMyHouse()
    {
        // Returns an empty list without touching the database when the token fails IsValid or
        // accountType is 200. Otherwise it gathers the rooms of every active sample owned by the
        // current account. The room query itself has no status filter.
        var list_sample_room = new List<model_sample_room>();
        if (!UserDataMgr.Token.IsValid() || UserDataMgr.PlayerMemory.accountType == 200)
            return list_sample_room;
        var dbBase = new SqliteOPBase(true);
        var sql = "select * from model_sample where status > 0 and member_id = " + UserDataMgr.PlayerMemory.accountId;
        var list_sample = dbBase._connection.Query<model_sample>(sql);
        for (var i = 0; i < list_sample.Count; i++)
        {
            var sql1 = "select * from model_sample_room where sample_id = " + list_sample[i].sample_id;
            var list_sample_room1 = dbBase._connection.Query<model_sample_room>(sql1);
            list_sample_room.AddRange(list_sample_room1);
        }

        dbBase._connection.Close();
        return list_sample_room;
    }

    /// <summary>
    ///     通过户型id找预设的样板集
    /// </summary>
    /// <param name="houseId"></param>
    /// <returns></returns>
    public model_sample GetPreHouseSampel(int houseId)
    {
        // Returns the first sample that has status >= 1, is marked preset and belongs to houseId,
        // or null.
        model_sample sample = null;
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_sample>();
        if (query != null)
            foreach (var model in query)
                if (model.status >= 1 && model.is_preset && model.house_id == houseId)
                {
                    sample = model;
                    break;
                }

        dbBase._connection.Close();
        return sample;
    }

    public List<model_house> GetHousePreset()
    {
        // Keeps houses with status > 0 that are marked preset.
        var resultList = new List<model_house>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_house>();
        if (query != null)
            foreach (var model in query)
                if (model.status > 0 && model.is_preset) //is_preset 预设户型
                    resultList.Add(model);
        dbBase._connection.Close();
        return resultList;
    }

    // 户型urlkey
    public List<model_house> GetHouseList(int n = 0, int isSplit = 0)
    {
        // n -1 selects houses with any non-zero member_id, and any other n requires member_id = n.
        // isSplit 1 adds is_split > 0, 2 adds is_split == 0, and other values add nothing. For n 5
        // and isSplit 2 the text is "select * from model_house where member_id = 5 and  is_split
        // == 0".
        var dbBase = new SqliteOPBase(true);
        string sql2 = "";
        if (isSplit == 1)
            sql2 = " and " + " is_split > 0";
        else if (isSplit == 2) sql2 = " and " + " is_split == 0";
        string sql1 = " = " + n;
        if (n == -1)
            sql1 = " != 0 ";
        var sql = "select * from model_house where" + " member_id" + sql1 + sql2;
        var list_house1 = dbBase._connection.Query<model_house>(sql);
        dbBase._connection.Close();
        return list_house1;
    }

    // 获取所有户型
    public List<model_house_room> GetHouseRoomList(int houseId)
    {
        // Returns every house_room row for houseId, with no status filter.
        var dbBase = new SqliteOPBase(true);
        var sql = "select * from model_house_room where house_id = " + houseId;
        var list_house = dbBase._connection.Query<model_house_room>(sql);
        dbBase._connection.Close();
        return list_house;
    }

    public List<model_house> GetHouse()
    {
        // Keeps houses whose house_name is not null, regardless of status.
        var resultList = new List<model_house>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_house>();
        if (query != null)
            foreach (var model in query)
                if (model.house_name != null)
                    resultList.Add(model);
        dbBase._connection.Close();

        return resultList;
    }

    // 保存户型关联关系，url分享
    public void RefreshSampleRoomTable(model_sample_room t)
    {
        // InsertOrReplace writes the row, replacing any existing row with the same primary key.
        // Commit runs before Close.
        var dbBase = new SqliteOPBase(true);
        dbBase._connection.InsertOrReplace(t);
        dbBase._connection.Commit();
        dbBase._connection.Close();
    }

    public void RefreshSampleTable(model_sample t)
    {
        // Same write sequence as RefreshSampleRoomTable, applied to a sample row.
        var dbBase = new SqliteOPBase(true);
        dbBase._connection.InsertOrReplace(t);
        dbBase._connection.Commit();
        dbBase._connection.Close();
    }

    /// <summary>
    /// Deletes only the first sample_room row found for the sample, then the sample row itself; any
    /// further rooms of that sample remain. Either delete is skipped when its lookup is empty, and
    /// Commit runs once afterwards.
    /// </summary>
    public void DeleteSample(int sampleId)
    {
        var dbBase = new SqliteOPBase(true);
        var sql1 = "select * from model_sample_room where sample_id = " + sampleId;
        var list_samplegroup_room = dbBase._connection.Query<model_sample_room>(sql1);
        var sql2 = "select * from model_sample where sample_id = " + sampleId;
        var list_samplegroup = dbBase._connection.Query<model_sample>(sql2);
        if (list_samplegroup_room.Count > 0)
            dbBase._connection.Delete(list_samplegroup_room[0]);
        if (list_samplegroup.Count > 0)
            dbBase._connection.Delete(list_samplegroup[0]);
        dbBase._connection.Commit();
        dbBase._connection.Close();
    }

    /// <summary>
    /// Deletes the room with that sample_room_id if it exists; a missing id leaves the table
    /// unchanged but still commits.
    /// </summary>
    public void DeleteSampleroom(int sampleroomId)
    {
        var dbBase = new SqliteOPBase(true);
        var sql1 = "select * from model_sample_room where sample_room_id = " + sampleroomId;
        var list_samplegroup_room = dbBase._connection.Query<model_sample_room>(sql1);
        if (list_samplegroup_room.Count > 0)
            dbBase._connection.Delete(list_samplegroup_room[0]);
        dbBase._connection.Commit();
        dbBase._connection.Close();
    }

    /// <summary>
    /// A null or empty list returns before any connection is opened. Every item is written on one
    /// connection, followed by a single Commit.
    /// </summary>
    public void InsertOrReplace<T>(List<T> list)
    {
        if (list == null || list.Count == 0)
            return;
        var dbBase = new SqliteOPBase(true);
        foreach (var t in list)
            dbBase._connection.InsertOrReplace(t);

        dbBase._connection.Commit();
        dbBase._connection.Close();
    }

    /// <summary>
    /// Single-row form of the list overload; t is written with InsertOrReplace and committed at
    /// once.
    /// </summary>
    public void InsertOrReplace<T>(T t)
    {
        var dbBase = new SqliteOPBase(true);
        dbBase._connection.InsertOrReplace(t);
        dbBase._connection.Commit();
        dbBase._connection.Close();
    }

    /// <summary>
    /// Returns the first active room whose sample_id matches, in table order, or null.
    /// </summary>
    public model_sample_room GetSampleRoomDataBySampleId(int id)
    {
        model_sample_room sampleroom = null;
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_sample_room>();
        if (query != null)
            foreach (var model in query)
                if (model.sample_id == id && model.status > 0)
                {
                    sampleroom = model;
                    break;
                }

        dbBase._connection.Close();
        return sampleroom;
    }

    /// <summary>
    /// Returns the first active room with that sample_room_id, or null.
    /// </summary>
    public model_sample_room GetSampleRoomData(int id)
    {
        model_sample_room sampleroom = null;
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_sample_room>();
        if (query != null)
            foreach (var model in query)
                if (model.sample_room_id == id && model.status > 0)
                {
                    sampleroom = model;
                    break;
                }

        dbBase._connection.Close();
        return sampleroom;
    }

    /// <summary>
    /// SQL form of GetSampleRoomData: the first row with the id and status &gt; 0, or null.
    /// </summary>
    public model_sample_room GetSampleRoomById_S(int id)
    {
        var dbBase = new SqliteOPBase(true);
        var sql = "select * from model_sample_room where sample_room_id = " + id + " and " + " status > 0";
        var query = dbBase._connection.Query<model_sample_room>(sql);
        dbBase._connection.Close();
        if (query.Count > 0)
            return query[0];
        return null;
    }

    /// <summary>
    ///     根据选择的条件查询样板
    /// </summary>
    /// <param name="sampleMode"></param>
    /// <returns></returns>
    public List<model_sample_room> GetSampleRoomByType(SampleMode sampleMode)
    {
        // Works in two stages: it first selects split samples with boutique 1 that satisfy the
        // MySample and Style filters, then keeps the rooms of those samples that satisfy the Space
        // filter. Keys absent from sampleMode.sampleMode impose no restriction.
        var list_sample_room = new List<model_sample_room>();
        var list_sample = new List<model_sample>();
        var dbBase = new SqliteOPBase(true); //查询所有精品套图
        var query1 = dbBase._connection.Table<model_sample>();
        if (query1 != null)
            foreach (var model in query1)
                if (model.is_split && model.boutique == 1)
                {
                    // With MySample set, samples owned by any other account than the current one
                    // are skipped.
                    if (sampleMode.MySample && model.member_id != UserDataMgr.PlayerMemory.accountId)
                        continue;
                    // A Style key requires the sample's style to equal the given value exactly.
                    if (sampleMode.sampleMode.ContainsKey(SampleType.Style) &&
                        sampleMode.sampleMode[SampleType.Style] != model.style)
                        continue;
                    list_sample.Add(model); //所有符合条件的套图
                }

        // When no sample qualifies, the method returns an empty list after closing the connection,
        // without scanning rooms.
        if (list_sample.Count == 0)
        {
            dbBase._connection.Close();
            return list_sample_room;
        }

        var query2 = dbBase._connection.Table<model_sample_room>();
        if (query2 != null)
            //从符合条件的套图获得的所有套图里找符合房间条件的样板间
            foreach (var model in query2)
                for (var i = 0; i < list_sample.Count; i++)
                    if (model.sample_id == list_sample[i].sample_id)
                    {
                        // A Space key is compared with the room's sample_room_cid; a mismatch
                        // rejects the room.
                        if (sampleMode.sampleMode.ContainsKey(SampleType.Space) &&
                            sampleMode.sampleMode[SampleType.Space] != model.sample_room_cid)
                            continue;
                        list_sample_room.Add(model);
                    }

        dbBase._connection.Close();
        return list_sample_room;
    }

    /// <summary>
    ///     刷新众包样板间下载状态
    /// </summary>
    public void RefreshSampleRoomDownloadState()
    {
        // Rewrites hasDownload on every active room from whether its downloaded file exists
        // locally, then commits once after the loop. Rooms with status <= 0 are left untouched.
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_sample_room>();
        if (query != null)
            foreach (var model in query)
            {
                if (model.status <= 0)
                    continue;
                var download_fileName = Util.GetFileNamePrefix(model.source_url_ios); //资源下载完成后的 文件名     
                //如果本地存在文件  则为已下载
                var model2 = model;
                // The checked path is the Directory_SceneCase directory for the room id, as
                // returned by Util.GetDirectory, joined with the file name derived from
                // source_url_ios. An existing file sets hasDownload to 0, and a missing one sets
                // it to 1.
                if (File.Exists(Util.GetDirectory(Util.Directory_SceneCase, "" + model.sample_room_id) +
                                download_fileName)) //判断文件是否下载数据成功
                    model2.hasDownload = 0;
                else
                    model2.hasDownload = 1;

                dbBase._connection.InsertOrReplace(model2);
            }

        dbBase._connection.Commit();
        dbBase._connection.Close();
    }

    /// <summary>
    ///     样板集
    /// </summary>
    /// <returns></returns>
    public List<model_sample_room> GetSampleRoomList()
    {
        // Returns every room with status > 0, in table order.
        var resultList = new List<model_sample_room>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_sample_room>();
        if (query != null)
            foreach (var model in query)
                if (model.status > 0)
                    resultList.Add(model);

        dbBase._connection.Close();
        return resultList;
    }

    /// <summary>
    ///     样板间
    /// </summary>
    /// <returns></returns>
    public List<model_sample> GetSampleRoomListByHouseId(int houseId)
    {
        // Returns model_sample rows, not rooms, whose house_id matches, with no status filter.
        var resultList = new List<model_sample>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_sample>();
        if (query != null)
            foreach (var model in query)
                if (model.house_id == houseId)
                    resultList.Add(model);

        dbBase._connection.Close();
        return resultList;
    }

    /// <summary>
    ///     获取本地个人样板间
    /// </summary>
    /// <returns></returns>
    public List<model_sample_room> GetSampleRoomMyDB()
    {
        // Returns rooms flagged is_mine = 1 that have status > 0.
        var dbBase = new SqliteOPBase(true);
        var sql = "select * from model_sample_room where is_mine = 1 and status > 0";
        var list = dbBase._connection.Query<model_sample_room>(sql);
        dbBase._connection.Close();
        return list;
    }

    /// <summary>
    ///     获取个人户型预设样板间
    /// </summary>
    /// <param name="houseId"></param>
    /// <param name="isList"></param>
    /// <returns></returns>
    public List<model_sample_room> GetSampleRoomPresetByHouseId(int houseId, bool isList = false)
    {
        // Finds the first active preset sample of the house and returns its active rooms with
        // is_mine 0. With isList false the list holds at most one room. A house without a preset
        // sample gives an empty list.
        model_sample sample = null;
        var list = new List<model_sample_room>();
        var dbBase = new SqliteOPBase(true);
        var sql = "select * from model_sample where house_id = " + houseId + " and status > 0";
        var samples = dbBase._connection.Query<model_sample>(sql);
        foreach (var model_sample in samples)
            if (model_sample.is_preset)
            {
                sample = model_sample;
                break;
            }

        if (sample == null)
        {
            dbBase._connection.Close();
            return list;
        }

        var sql1 = "select * from model_sample_room where sample_id = " + sample.sample_id + " and status > 0";
        var query = dbBase._connection.Query<model_sample_room>(sql1);
        foreach (var model_sample_room in query)
            if (model_sample_room.is_mine == 0)
            {
                list.Add(model_sample_room);
                // Stopping here returns only the first qualifying room in query order.
                if (!isList)
                    break;
            }

        dbBase._connection.Close();
        return list;
    }

    // 样板房换肤
    public List<model_sample_room> GetSampleRoomListBy(int sampleId)
    {
        // Returns the active rooms of one sample, in table order.
        var resultList = new List<model_sample_room>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_sample_room>();
        if (query != null)
            foreach (var model in query)
                if (model.sample_id == sampleId && model.status > 0)
                    resultList.Add(model);

        dbBase._connection.Close();
        return resultList;
    }

    // 样板房-户型配置
    public List<model_house_room> GetHouseRoomCfgBy(int houseId)
    {
        // Returns every house_room row for the house, with no status filter.
        var resultList = new List<model_house_room>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_house_room>();
        if (query != null)
            foreach (var model in query)
                if (model.house_id == houseId)
                    resultList.Add(model);

        dbBase._connection.Close();
        return resultList;
    }

    // 样板房配置
    public List<model_sample_room_config> GetSampleRoomCfgBy(int sampleId)
    {
        // Returns every room config row of the sample, with no status filter.
        var resultList = new List<model_sample_room_config>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_sample_room_config>();
        if (query != null)
            foreach (var model in query)
                if (model.sample_id == sampleId)
                    resultList.Add(model);

        dbBase._connection.Close();
        return resultList;
    }

    // 样板房配置-根据roomKey取房间名称
    public string GetSampleRoomCfgRoomNameByRoomKeyOrWall(string roomKeyOrWall, int sampleId)
    {
        // Resolves a room name within one sample's configs: a key starting with F or f is matched
        // against room_key, and any other key against the comma-separated wall list. When several
        // rows match, the last one read wins. roomKeyOrWall must be non-empty, because
        // Substring(0, 1) throws on an empty string once a row is read.
        var roomNameOrWall = "";
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_sample_room_config>();
        if (query != null)
            foreach (var model in query)
            {
                var subStr = roomKeyOrWall.Substring(0, 1); // "f"代表地板 "w"代表墙
                if (model.sample_id == sampleId)
                {
                    if (subStr == "F" || subStr == "f")
                    {
                        if (model.room_key == roomKeyOrWall)
                            roomNameOrWall = model.room_name;
                    }
                    else
                    {
                        // The key must equal a whole entry, so a wall value "w1,w2" matches "w2"
                        // but not "w".
                        if (model.wall.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries)
                            .Contains(roomKeyOrWall))
                            roomNameOrWall = model.room_name;
                    }
                }
            }

        // When nothing matched within the sample, the method falls back to any config row of any
        // sample with an equal room_key. Enumerating the table query again reruns the select. An
        // unmatched key returns "".
        if (roomNameOrWall == "")
        {
            if (query != null)
                foreach (var model in query)
                    if (model.room_key == roomKeyOrWall)
                        roomNameOrWall = model.room_name;
        }

        dbBase._connection.Close();
        return roomNameOrWall;
    }

    public model_sample_room GetBoutiqueSampleRoom(int sampleId)
    {
        // Returns the lowest sample_id entry among the sample's active rooms after sorting, or
        // null when there are none. The connection is closed before sorting.
        var resultList = new List<model_sample_room>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_sample_room>();
        if (query != null)
            foreach (var model in query)
                if (model.sample_id == sampleId && model.status > 0)
                    resultList.Add(model);

        dbBase._connection.Close();
        if (resultList.Count > 0)
        {
            resultList.Sort((x, y) => { return x.sample_id.CompareTo(y.sample_id); });

            return resultList[0];
        }

        return null;
    }

    // 获取精品样板房风格类型
    public void GetRoomCategoryList(Callback<List<model_category>> callback)
    {
        // Selects categories of type 2 whose id appears as sample_room_cid on any room, whatever
        // its status. The group by makes the subquery's ids distinct.
        var sql = "select * from model_category where category_type = 2 and " +
                  " category_id in (select sample_room_cid from model_sample_room group by sample_room_cid ) ";
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Query<model_category>(sql);
        // The callback runs synchronously, and before Close, only when the list is non-empty and
        // callback is not null. An empty result invokes nothing.
        if (query.Count > 0 && callback != null)
            callback(query);
        dbBase._connection.Close();
    }

    //获取所有订单
    public List<model_order> GetAllOrder()
    {
        // Keeps orders with order_id >= 0, in table order.
        var list = new List<model_order>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_order>();
        if (query != null)
            foreach (var model in query)
                if (model.order_id >= 0)
                    list.Add(model);

        dbBase._connection.Close();
        return list;
    }

    //获取订单的所有商品
    public List<model_order_goods> GetOrderAllGoods(int orderId)
    {
        // Returns every goods row of the given order, in table order.
        var list = new List<model_order_goods>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_order_goods>();
        if (query != null)
            foreach (var model in query)
                if (model.order_id == orderId)
                    list.Add(model);

        dbBase._connection.Close();
        return list;
    }

    //获取Config配置表里的对应name的默认材质
    public model_goods GetDefaultMat(string name)
    {
        // Reads the first active client config row named name, takes its value as the goods id,
        // and looks the goods up through GetGoodsById after closing this connection.
        string id = null;
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_client_conf>();
        if (query != null)
            foreach (var model in query)
                if (model.conf_name == name && model.status > 0)
                {
                    id = model.conf_value.ToString();
                    break;
                }

        dbBase._connection.Close();
        // If no active config row matches name, there is no material. A matching row whose value is
        // not an integer throws.
        return id == null ? null : GetGoodsById(int.Parse(id));
    }

    //获取活动的网址
    public string GetActivityWebsite(string conf_name)
    {
        // Returns the conf_value of the first active row with that name, or "" when there is none.
        var website = "";
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_client_conf>();
        if (query != null)
            foreach (var model in query)
                if (model.conf_name == conf_name && model.status > 0)
                {
                    website = model.conf_value;
                    break;
                }

        dbBase._connection.Close();
        return website;
    }

    //订单默认配置
    public List<OrderGoodsCategory> GetOrderGoodsCategory()
    {
        // Reads the first active orderGoodsCategory config row and deserializes it with
        // Newtonsoft.Json; without such a row it returns an empty list.
        var list = new List<OrderGoodsCategory>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_client_conf>();
        if (query != null)
            foreach (var model in query)
                if (model.conf_name == "orderGoodsCategory" && model.status > 0)
                {
                    // Removes newlines, spaces, tabs and carriage returns everywhere in the value,
                    // including inside JSON string values.
                    var str = model.conf_value.Replace("\n","").Replace(" ","").Replace("\t","").Replace("\r","");
                    // Drops the first and last characters: a 10-character cleaned value keeps
                    // characters 1 through 8. The remainder must be a JSON array of
                    // OrderGoodsCategory. A cleaned value shorter than 2 characters makes
                    // Substring throw.
                    list = JsonConvert.DeserializeObject<List<OrderGoodsCategory>>(str.Substring(1, str.Length - 2));
                    break;
                }

        dbBase._connection.Close();
        return list;
    }

    // 获取居列类型(商品类型)
    public List<int> GetGoodsCategoryBuildingType()
    {
        // Parses the first active goodsJcCategory row as a comma-separated list of ints; empty
        // entries are dropped, so "12,15,,20" yields [12, 15, 20]. A non-numeric entry throws
        // FormatException, and a missing row gives an empty list.
        var resultList = new List<int>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_client_conf>();
        if (query != null)
            foreach (var model in query)
                if (model.conf_name == "goodsJcCategory" && model.status > 0)
                {
                    var list = model.conf_value.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
                    for (var i = 0; i < list.Length; i++)
                        resultList.Add(int.Parse(list[i]));

                    break;
                }

        dbBase._connection.Close();
        return resultList;
    }

    // 获取家具类型,需要过滤的
    public List<int> GetGoodsCategoryType()
    {
        // Same parsing as GetGoodsCategoryBuildingType, applied to the first active goodsCategory
        // row.
        var resultList = new List<int>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_client_conf>();
        if (query != null)
            foreach (var model in query)
                if (model.conf_name == "goodsCategory" && model.status > 0)
                {
                    var list = model.conf_value.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
                    for (var i = 0; i < list.Length; i++)
                        resultList.Add(int.Parse(list[i]));

                    break;
                }

        dbBase._connection.Close();
        return resultList;
    }

    // 获取家具类型,自营的
    public List<int> GetGoodsCategorySelfType()
    {
        // Same parsing as GetGoodsCategoryBuildingType, applied to the first active
        // goodsJJCategoryShop row.
        var resultList = new List<int>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_client_conf>();
        if (query != null)
            foreach (var model in query)
                if (model.conf_name == "goodsJJCategoryShop" && model.status > 0)
                {
                    var list = model.conf_value.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
                    for (var i = 0; i < list.Length; i++)
                        resultList.Add(int.Parse(list[i]));

                    break;
                }

        dbBase._connection.Close();
        return resultList;
    }

    // 获取家具类型,需要过滤的
    public List<int> GetGoodsCategoryFurnitrueType()
    {
        // Same parsing as GetGoodsCategoryBuildingType, applied to the first active
        // goodsJJCategory row.
        var resultList = new List<int>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_client_conf>();
        if (query != null)
            foreach (var model in query)
                if (model.conf_name == "goodsJJCategory" && model.status > 0)
                {
                    var list = model.conf_value.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
                    for (var i = 0; i < list.Length; i++)
                        resultList.Add(int.Parse(list[i]));

                    break;
                }

        dbBase._connection.Close();
        return resultList;
    }

    // 获取产品分类 过滤需要的
    public List<model_category> GetAllCategory(int id = 2)
    {
        // Returns active categories of the given category_type, which defaults to 2.
        var resultList = new List<model_category>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_category>();
        if (query != null)
            foreach (var model in query)
                if (model.status > 0 && model.category_type == id)
                    resultList.Add(model);

        dbBase._connection.Close();
        return resultList;
    }

    public List<int> GetAllCategoryToInt(int id = 2)
    {
        // Same selection as GetAllCategory, returning only the category ids.
        var resultList = new List<int>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_category>();
        if (query != null)
            foreach (var model in query)
                if (model.status > 0 && model.category_type == id)
                    resultList.Add(model.category_id);

        dbBase._connection.Close();
        return resultList;
    }

    // 获取所属空间 数组
    public List<int> GetGoodsCategorySpace()
    {
        // Collects the distinct ids parsed from the space column of every active good, in
        // first-seen order. Each entry goes through int.Parse, so a non-numeric entry throws.
        var resultList = new List<int>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_goods>();
        if (query != null)
            foreach (var model in query)
                if (model.status > 0)
                {
                    var strs = model.space.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
                    for (var i = 0; i < strs.Length; i++)
                    {
                        var value = int.Parse(strs[i]);
                        if (resultList.Contains(value) == false)
                            resultList.Add(value);
                    }
                }

        dbBase._connection.Close();
        return resultList;
    }

    // 获取所属空间 样板间
    public List<int> GetGoodsCategorySpaceByRoom()
    {
        // Collects the distinct sample_room_cid values of active rooms, in first-seen order.
        var resultList = new List<int>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_sample_room>();
        if (query != null)
            foreach (var model in query)
                if (model.status > 0 && resultList.Contains(model.sample_room_cid) == false)
                    resultList.Add(model.sample_room_cid);

        dbBase._connection.Close();
        return resultList;
    }

    // 获取风格 数组
    public List<int> GetGoodsCategoryStyle()
    {
        // Same as GetGoodsCategorySpace, but it reads the comma-separated style column.
        var resultList = new List<int>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_goods>();
        if (query != null)
            foreach (var model in query)
                if (model.status > 0)
                {
                    var strs = model.style.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
                    for (var i = 0; i < strs.Length; i++)
                    {
                        var value = int.Parse(strs[i]);
                        if (resultList.Contains(value) == false)
                            resultList.Add(value);
                    }
                }

        dbBase._connection.Close();
        return resultList;
    }

    // 获取风格 样板间
    public List<int> GetGoodsCategoryStyleByRoom()
    {
        // Collects the distinct style values of active samples, in first-seen order.
        var resultList = new List<int>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_sample>();
        if (query != null)
            foreach (var model in query)
                if (model.status > 0 && resultList.Contains(model.style) == false)
                    resultList.Add(model.style);

        dbBase._connection.Close();
        return resultList;
    }

    // 获取品牌
    public List<model_company> GetGoodsBrand()
    {
        // Returns every company with status > 0.
        var resultList = new List<model_company>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_company>();
        if (query != null)
            foreach (var model in query)
                if (model.status > 0)
                    resultList.Add(model);

        dbBase._connection.Close();
        return resultList;
    }

    /// <summary>
    /// The result always starts with parentId, even when no such category exists. For the first
    /// active category with that id, every category whose path starts with its path is added. That
    /// includes the category itself, which is skipped as already present, and the inner query has
    /// no status filter.
    /// </summary>
    public List<int> GetCategoryByParentId(int parentId)
    {
        var resultList = new List<int> {parentId};
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_category>();
        if (query != null)
            foreach (var model in query)
                if (model.category_id == parentId && model.status > 0)
                {
                    var query1 = dbBase._connection.Query<model_category>(
                        "select * from model_category where category_path like ?", model.category_path + "%");
                    for (var i = 0; i < query1.Count; i++)
                        if (!resultList.Contains(query1[i].category_id))
                            resultList.Add(query1[i].category_id);
                    break;
                }

        dbBase._connection.Close();
        return resultList;
    }

    /// <summary>
    /// Returns the direct children through the parentid column, one level only and active only,
    /// unlike the path-prefix expansion of GetCategoryByParentId.
    /// </summary>
    public List<model_category> GetCategoryByParentId_C(int parentId)
    {
        var dbBase = new SqliteOPBase(true);
        var sql = "select * from model_category where parentid = " + parentId + " and " + " status > 0";
        var query = dbBase._connection.Query<model_category>(sql);
        dbBase._connection.Close();
        return query;
    }

    /// <summary>
    /// Same query as GetCategoryByParentId_C, returning only the child ids.
    /// </summary>
    public List<int> GetCategorysByParentId(int parentId)
    {
        var dbBase = new SqliteOPBase(true);
        var sql = "select * from model_category where parentid = " + parentId + " and " + " status > 0";
        var query = dbBase._connection.Query<model_category>(sql);
        dbBase._connection.Close();
        var list = new List<int>();
        for (var i = 0; i < query.Count; i++) list.Add(query[i].category_id);
        return list;
    }

    /// <summary>
    /// Returns the first company with that id and status &gt; 0, or null.
    /// </summary>
    public model_company GetCompanyById(int companyId)
    {
        model_company company = null;
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_company>();
        if (query != null)
            foreach (var model in query)
                if (model.company_id == companyId && model.status > 0)
                {
                    company = model;
                    break;
                }

        dbBase._connection.Close();
        return company;
    }

    /// <summary>
    /// Unlike the int overload, the parent ids are not pre-added. An active parent still appears
    /// because its own path starts with itself, while an inactive or missing parent contributes
    /// nothing. Ids reached from several parents appear once.
    /// </summary>
    public List<int> GetCategoryByParentId(List<int> parentIds)
    {
        var resultList = new List<int>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_category>();
        if (query != null)
            foreach (var model in query)
                if (parentIds.Contains(model.category_id) && model.status > 0)
                {
                    var query1 = dbBase._connection.Query<model_category>(
                        "select * from model_category where category_path like ?", model.category_path + "%");
                    for (var i = 0; i < query1.Count; i++)
                        if (!resultList.Contains(query1[i].category_id))
                            resultList.Add(query1[i].category_id);
                }

        dbBase._connection.Close();
        return resultList;
    }

    // 得到所有城市，并按26个字母排序
    public Dictionary<int, List<string>> GetCitys()
    {
        // Groups the names of type-2 regions under an int key that the Str helpers compute from
        // each name, then sorts every group with Compare.
        var dic = new Dictionary<int, List<string>>();
        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_region>();
        if (query != null)
            foreach (var model in query)
                if (model.type == 2 && model.name.IsValid())
                {
                    var n = Str.StrToInt(Str.GetCharSpellCode(model.name));
                    if (dic.ContainsKey(n))
                    {
                        dic[n].Add(model.name);
                    }
                    else
                    {
                        var strs = new List<string> {model.name};
                        dic.Add(n, strs);
                    }
                }

        // Each group's list is sorted in place, and the same list object is stored under the same
        // key in the new dictionary.
        var dic1 = new Dictionary<int, List<string>>();
        foreach (var kv in dic)
        {
            var list = kv.Value;
            list.Sort(Compare);
            dic1.Add(kv.Key, list);
        }

        dbBase._connection.Close();
        return dic1;
    }

    // 中文排序
    public int Compare(string x, string y)
    {
        // Compares the GB2312 byte encodings byte by byte, and the first differing byte decides
        // the order.
        var thisByte = Encoding.GetEncoding("GB2312").GetBytes(x);
        var nextByte = Encoding.GetEncoding("GB2312").GetBytes(y);
        var n = thisByte.Length < nextByte.Length ? thisByte.Length : nextByte.Length;
        for (var i = 0; i < n; i++)
            if (thisByte[i] < nextByte[i])
                return -1;
            else if (thisByte[i] > nextByte[i]) return 1;

        // When one byte array is a prefix of the other, the longer string sorts after: "ab"
        // against "abc" returns -1, and equal bytes return 0.
        if (thisByte.Length == nextByte.Length)
            return 0;
        if (thisByte.Length >= nextByte.Length)
            return 1;
        return -1;
    }

    // 模糊查询某个字符串
    public List<string> GetCitys(string str)
    {
        // Returns an empty list without opening the database when str fails IsValid. Otherwise it
        // returns the names of type-2 regions that contain str, sorted with Compare.
        var resultList = new List<string>();
        if (!str.IsValid())
            return resultList;

        var dbBase = new SqliteOPBase(true);
        var query = dbBase._connection.Table<model_region>();
        if (query != null)
            foreach (var model in query)
                if (model.type == 2 && model.name.IsValid())
                    if (model.name.IndexOf(str) >= 0)
                        resultList.Add(model.name);
        resultList.Sort(Compare);
        dbBase._connection.Close();
        return resultList;
    }
}
