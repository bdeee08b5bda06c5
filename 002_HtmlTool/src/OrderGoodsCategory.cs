/*
 * Plain data holder for a goods category, pairing an integer id and a name with a list of child
 * category ids, each behind a get/set property.
 */
using System.Collections.Generic;

public class OrderGoodsCategory
{
    //商品分类id
    private int _id;
    //商品分类名称
    private string _name;
    //商品子分类
    private List<int> _category_ids;

    public int id
    {
        get { return _id; }
        set { _id = value; }

    }
    public string name
    {
        get { return _name; }
        set { _name = value; }

    }

    /// <summary>
    /// The setter stores the list reference it is given, so it stays null until assigned.
    /// </summary>
    public List<int> category_ids
    {
        get { return _category_ids; }
        set { _category_ids = value; }

    }

}
