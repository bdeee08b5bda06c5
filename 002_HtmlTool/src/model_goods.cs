/*
 * Holds one goods record as a flat row for the SQLite4Unity3d mapper. goods_id is marked as the
 * primary key, and every other value is a plain int, string or bool. The constructor and each
 * property accessor first read a static DelegateBridge field of their own. When that field is
 * null, the accessor reads or writes the private backing field; when it is non-null, the call is
 * handed to the bridge and this code leaves the backing field alone. No member validates, converts
 * or links values, so their ranges and meanings come from whoever fills the object.
 */
using IL;
using SQLite4Unity3d;

/// <summary>
/// Rows are created through the public parameterless constructor below, as sqlite-net style queries
/// require, and each public get/set pair maps to one column.
/// </summary>
public class model_goods
{
    // Fields
    private int _goods_id;
    /// <summary>
    /// No backing field has an initializer, so each starts at 0, null or false. A field keeps that
    /// default until its setter runs with a null bridge, so a freshly built object reads name as
    /// null and length as 0.
    /// </summary>
    private string _name;
    private string _series;
    private string _code;
    /// <summary>
    /// No check keeps length, width or height above zero, so zero or negative sizes are stored
    /// exactly as given.
    /// </summary>
    private int _length;
    private int _width;
    private int _height;
    /// <summary>
    /// sell_price and lowest_price are independent ints, and nothing enforces lowest_price &lt;=
    /// sell_price. A record with sell_price 500 and lowest_price 800 is kept unchanged.
    /// </summary>
    private int _sell_price;
    private int _lowest_price;
    private string _style;
    private string _space;
    private string _brand;
    private string _material;
    private int _version;
    private int _goods_type;
    private string _goods_type_child;
    private int _goods_order;
    private int _status;
    private int _company_id;
    private string _uuid;
    /// <summary>
    /// images, camera_images and intro_images are each a single string. Any list inside them is
    /// stored and returned as one undivided value, with no splitting here.
    /// </summary>
    private string _images;
    private string _source_url_ios;
    private string _source_url_android;
    private string _source_url_web;
    /// <summary>
    /// The bool flags default to false, so a new object reports animation, adsorption, is_hide,
    /// is_mall and the other flags as off until a setter stores true.
    /// </summary>
    private bool _animation;
    private int _place;
    private string _place_height;
    private string _camera_images;
    private string _intro_short;
    private string _intro_images;
    private string _intro;
    private int _intro_type;
    private bool _adsorption;
    private int _addtime;
    private string _admin_name;
    private bool _is_hide;
    private bool _is_preferential;
    private bool _is_new;
    private bool _is_hot;
    private bool _is_boutique;
    private string _material_color_name;
    private bool _is_mall;

    /// <summary>
    /// There is one static bridge field per accessor, and each is null unless assigned from outside
    /// this class. Because the fields are static, a non-null value applies to every model_goods
    /// instance, not just one. The get and set halves of a property have separate fields, so
    /// replacing one half leaves the other still using the backing field.
    /// </summary>
    private static DelegateBridge __Hotfix_get_goods_id;
    private static DelegateBridge __Hotfix_set_goods_id;
    private static DelegateBridge __Hotfix_get_name;
    private static DelegateBridge __Hotfix_set_name;
    private static DelegateBridge __Hotfix_get_series;
    private static DelegateBridge __Hotfix_set_series;
    private static DelegateBridge __Hotfix_get_code;
    private static DelegateBridge __Hotfix_set_code;
    private static DelegateBridge __Hotfix_get_length;
    private static DelegateBridge __Hotfix_set_length;
    private static DelegateBridge __Hotfix_get_width;
    private static DelegateBridge __Hotfix_set_width;
    private static DelegateBridge __Hotfix_get_height;
    private static DelegateBridge __Hotfix_set_height;
    private static DelegateBridge __Hotfix_get_sell_price;
    private static DelegateBridge __Hotfix_set_sell_price;
    private static DelegateBridge __Hotfix_get_lowest_price;
    private static DelegateBridge __Hotfix_set_lowest_price;
    private static DelegateBridge __Hotfix_get_style;
    private static DelegateBridge __Hotfix_set_style;
    private static DelegateBridge __Hotfix_get_space;
    private static DelegateBridge __Hotfix_set_space;
    private static DelegateBridge __Hotfix_get_brand;
    private static DelegateBridge __Hotfix_set_brand;
    private static DelegateBridge __Hotfix_get_material;
    private static DelegateBridge __Hotfix_set_material;
    private static DelegateBridge __Hotfix_get_version;
    private static DelegateBridge __Hotfix_set_version;
    private static DelegateBridge __Hotfix_get_goods_type;
    private static DelegateBridge __Hotfix_set_goods_type;
    private static DelegateBridge __Hotfix_get_goods_type_child;
    private static DelegateBridge __Hotfix_set_goods_type_child;
    private static DelegateBridge __Hotfix_get_goods_order;
    private static DelegateBridge __Hotfix_set_goods_order;
    private static DelegateBridge __Hotfix_get_status;
    private static DelegateBridge __Hotfix_set_status;
    private static DelegateBridge __Hotfix_get_company_id;
    private static DelegateBridge __Hotfix_set_company_id;
    private static DelegateBridge __Hotfix_get_uuid;
    private static DelegateBridge __Hotfix_set_uuid;
    private static DelegateBridge __Hotfix_get_images;
    private static DelegateBridge __Hotfix_set_images;
    private static DelegateBridge __Hotfix_get_source_url_ios;
    private static DelegateBridge __Hotfix_set_source_url_ios;
    private static DelegateBridge __Hotfix_get_source_url_android;
    private static DelegateBridge __Hotfix_set_source_url_android;
    private static DelegateBridge __Hotfix_get_source_url_web;
    private static DelegateBridge __Hotfix_set_source_url_web;
    private static DelegateBridge __Hotfix_get_animation;
    private static DelegateBridge __Hotfix_set_animation;
    private static DelegateBridge __Hotfix_get_place;
    private static DelegateBridge __Hotfix_set_place;
    private static DelegateBridge __Hotfix_get_place_height;
    private static DelegateBridge __Hotfix_set_place_height;
    private static DelegateBridge __Hotfix_get_camera_images;
    private static DelegateBridge __Hotfix_set_camera_images;
    private static DelegateBridge __Hotfix_get_intro_short;
    private static DelegateBridge __Hotfix_set_intro_short;
    private static DelegateBridge __Hotfix_get_intro_images;
    private static DelegateBridge __Hotfix_set_intro_images;
    private static DelegateBridge __Hotfix_get_intro;
    private static DelegateBridge __Hotfix_set_intro;
    private static DelegateBridge __Hotfix_get_intro_type;
    private static DelegateBridge __Hotfix_set_intro_type;
    private static DelegateBridge __Hotfix_get_adsorption;
    private static DelegateBridge __Hotfix_set_adsorption;
    private static DelegateBridge __Hotfix_get_addtime;
    private static DelegateBridge __Hotfix_set_addtime;
    private static DelegateBridge __Hotfix_get_admin_name;
    private static DelegateBridge __Hotfix_set_admin_name;
    private static DelegateBridge __Hotfix_get_is_hide;
    private static DelegateBridge __Hotfix_set_is_hide;
    private static DelegateBridge __Hotfix_get_is_preferential;
    private static DelegateBridge __Hotfix_set_is_preferential;
    private static DelegateBridge __Hotfix_get_is_new;
    private static DelegateBridge __Hotfix_set_is_new;
    private static DelegateBridge __Hotfix_get_is_hot;
    private static DelegateBridge __Hotfix_set_is_hot;
    private static DelegateBridge __Hotfix_get_is_boutique;
    private static DelegateBridge __Hotfix_set_is_boutique;
    private static DelegateBridge __Hotfix_get_material_color_name;
    private static DelegateBridge __Hotfix_set_material_color_name;
    private static DelegateBridge __Hotfix_get_is_mall;
    private static DelegateBridge __Hotfix_set_is_mall;

    /// <summary>
    /// Kept apart from the property bridges and consulted only by the constructor.
    /// </summary>
    private static DelegateBridge _c__Hotfix_ctor;

    /// <summary>
    /// Runs after the backing fields have taken their defaults. With a null bridge the body does
    /// nothing. With a non-null bridge, the bridge receives the new instance as its only argument
    /// before any caller has set a property.
    /// </summary>
    public model_goods()
    {
        // Copying the static field into a local before the null test makes the check and the call
        // use the same reference, even if the static is reassigned between them. Every accessor
        // below repeats this step.
        DelegateBridge bridge = _c__Hotfix_ctor;
        if (bridge != null) bridge.__Gen_Delegate_Imp10(this);
    }

    // Properties
    [NotNull, PrimaryKey]
    public int goods_id
    {
        // As the SQLite4Unity3d primary key, goods_id identifies the row, and NotNull puts a
        // not-null constraint on its column. With no bridge the getter returns _goods_id, which is
        // 0 on a new object, so an unset id reads as 0 rather than null. Every int getter in this
        // class calls __Gen_Delegate_Imp60 and every int setter calls __Gen_Delegate_Imp49, and a
        // new int property matches that pairing.
        get { DelegateBridge bridge = __Hotfix_get_goods_id; return bridge != null ? bridge.__Gen_Delegate_Imp60(this) : _goods_id; }
        // When the bridge is non-null, the value goes only to the bridge call and _goods_id is
        // left as it was. For example, set goods_id to 7 with no bridge, then set it to 9 with a
        // setter bridge present: a getter with a null bridge still returns 7 unless the bridge
        // stored 9 itself.
        set { DelegateBridge bridge = __Hotfix_set_goods_id; if (bridge != null) bridge.__Gen_Delegate_Imp49(this, value); else _goods_id = value; }
    }
    public string name
    {
        // String getters call __Gen_Delegate_Imp23 and string setters call __Gen_Delegate_Imp21,
        // passing this and, for setters, the value. A null string is stored and returned as null,
        // with no empty-string substitution.
        get { DelegateBridge bridge = __Hotfix_get_name; return bridge != null ? bridge.__Gen_Delegate_Imp23(this) : _name; }
        set { DelegateBridge bridge = __Hotfix_set_name; if (bridge != null) bridge.__Gen_Delegate_Imp21(this, value); else _name = value; }
    }
    public string series
    {
        get { DelegateBridge bridge = __Hotfix_get_series; return bridge != null ? bridge.__Gen_Delegate_Imp23(this) : _series; }
        set { DelegateBridge bridge = __Hotfix_set_series; if (bridge != null) bridge.__Gen_Delegate_Imp21(this, value); else _series = value; }
    }
    public string code
    {
        get { DelegateBridge bridge = __Hotfix_get_code; return bridge != null ? bridge.__Gen_Delegate_Imp23(this) : _code; }
        set { DelegateBridge bridge = __Hotfix_set_code; if (bridge != null) bridge.__Gen_Delegate_Imp21(this, value); else _code = value; }
    }
    public int length
    {
        get { DelegateBridge bridge = __Hotfix_get_length; return bridge != null ? bridge.__Gen_Delegate_Imp60(this) : _length; }
        // Trace with both length bridges null: assigning 120 stores 120 in _length, and the getter
        // returns 120. If __Hotfix_set_length is later made non-null, assigning 200 goes to the
        // bridge and _length stays 120. A getter with a null bridge then still reads 120.
        set { DelegateBridge bridge = __Hotfix_set_length; if (bridge != null) bridge.__Gen_Delegate_Imp49(this, value); else _length = value; }
    }
    public int width
    {
        get { DelegateBridge bridge = __Hotfix_get_width; return bridge != null ? bridge.__Gen_Delegate_Imp60(this) : _width; }
        set { DelegateBridge bridge = __Hotfix_set_width; if (bridge != null) bridge.__Gen_Delegate_Imp49(this, value); else _width = value; }
    }
    public int height
    {
        get { DelegateBridge bridge = __Hotfix_get_height; return bridge != null ? bridge.__Gen_Delegate_Imp60(this) : _height; }
        set { DelegateBridge bridge = __Hotfix_set_height; if (bridge != null) bridge.__Gen_Delegate_Imp49(this, value); else _height = value; }
    }
    public int sell_price
    {
        // The getter returns whatever int the bridge yields. A non-null getter bridge can
        // therefore report a sell_price different from _sell_price without changing the stored
        // field.
        get { DelegateBridge bridge = __Hotfix_get_sell_price; return bridge != null ? bridge.__Gen_Delegate_Imp60(this) : _sell_price; }
        set { DelegateBridge bridge = __Hotfix_set_sell_price; if (bridge != null) bridge.__Gen_Delegate_Imp49(this, value); else _sell_price = value; }
    }
    public int lowest_price
    {
        get { DelegateBridge bridge = __Hotfix_get_lowest_price; return bridge != null ? bridge.__Gen_Delegate_Imp60(this) : _lowest_price; }
        set { DelegateBridge bridge = __Hotfix_set_lowest_price; if (bridge != null) bridge.__Gen_Delegate_Imp49(this, value); else _lowest_price = value; }
    }
    public string style
    {
        get { DelegateBridge bridge = __Hotfix_get_style; return bridge != null ? bridge.__Gen_Delegate_Imp23(this) : _style; }
        set { DelegateBridge bridge = __Hotfix_set_style; if (bridge != null) bridge.__Gen_Delegate_Imp21(this, value); else _style = value; }
    }
    public string space
    {
        get { DelegateBridge bridge = __Hotfix_get_space; return bridge != null ? bridge.__Gen_Delegate_Imp23(this) : _space; }
        set { DelegateBridge bridge = __Hotfix_set_space; if (bridge != null) bridge.__Gen_Delegate_Imp21(this, value); else _space = value; }
    }
    public string brand
    {
        get { DelegateBridge bridge = __Hotfix_get_brand; return bridge != null ? bridge.__Gen_Delegate_Imp23(this) : _brand; }
        set { DelegateBridge bridge = __Hotfix_set_brand; if (bridge != null) bridge.__Gen_Delegate_Imp21(this, value); else _brand = value; }
    }
    public string material
    {
        get { DelegateBridge bridge = __Hotfix_get_material; return bridge != null ? bridge.__Gen_Delegate_Imp23(this) : _material; }
        set { DelegateBridge bridge = __Hotfix_set_material; if (bridge != null) bridge.__Gen_Delegate_Imp21(this, value); else _material = value; }
    }
    public int version
    {
        get { DelegateBridge bridge = __Hotfix_get_version; return bridge != null ? bridge.__Gen_Delegate_Imp60(this) : _version; }
        set { DelegateBridge bridge = __Hotfix_set_version; if (bridge != null) bridge.__Gen_Delegate_Imp49(this, value); else _version = value; }
    }
    public int goods_type
    {
        // goods_type is an int and goods_type_child is a string. They are stored separately, and
        // nothing here checks that one fits the other.
        get { DelegateBridge bridge = __Hotfix_get_goods_type; return bridge != null ? bridge.__Gen_Delegate_Imp60(this) : _goods_type; }
        set { DelegateBridge bridge = __Hotfix_set_goods_type; if (bridge != null) bridge.__Gen_Delegate_Imp49(this, value); else _goods_type = value; }
    }
    public string goods_type_child
    {
        get { DelegateBridge bridge = __Hotfix_get_goods_type_child; return bridge != null ? bridge.__Gen_Delegate_Imp23(this) : _goods_type_child; }
        set { DelegateBridge bridge = __Hotfix_set_goods_type_child; if (bridge != null) bridge.__Gen_Delegate_Imp21(this, value); else _goods_type_child = value; }
    }
    public int goods_order
    {
        get { DelegateBridge bridge = __Hotfix_get_goods_order; return bridge != null ? bridge.__Gen_Delegate_Imp60(this) : _goods_order; }
        set { DelegateBridge bridge = __Hotfix_set_goods_order; if (bridge != null) bridge.__Gen_Delegate_Imp49(this, value); else _goods_order = value; }
    }
    public int status
    {
        get { DelegateBridge bridge = __Hotfix_get_status; return bridge != null ? bridge.__Gen_Delegate_Imp60(this) : _status; }
        set { DelegateBridge bridge = __Hotfix_set_status; if (bridge != null) bridge.__Gen_Delegate_Imp49(this, value); else _status = value; }
    }
    public int company_id
    {
        get { DelegateBridge bridge = __Hotfix_get_company_id; return bridge != null ? bridge.__Gen_Delegate_Imp60(this) : _company_id; }
        set { DelegateBridge bridge = __Hotfix_set_company_id; if (bridge != null) bridge.__Gen_Delegate_Imp49(this, value); else _company_id = value; }
    }
    public string uuid
    {
        // uuid is a plain string column, not the key. Only goods_id carries PrimaryKey, so this
        // class does not reject duplicate uuid values across objects.
        get { DelegateBridge bridge = __Hotfix_get_uuid; return bridge != null ? bridge.__Gen_Delegate_Imp23(this) : _uuid; }
        set { DelegateBridge bridge = __Hotfix_set_uuid; if (bridge != null) bridge.__Gen_Delegate_Imp21(this, value); else _uuid = value; }
    }
    public string images
    {
        get { DelegateBridge bridge = __Hotfix_get_images; return bridge != null ? bridge.__Gen_Delegate_Imp23(this) : _images; }
        set { DelegateBridge bridge = __Hotfix_set_images; if (bridge != null) bridge.__Gen_Delegate_Imp21(this, value); else _images = value; }
    }
    public string source_url_ios
    {
        get { DelegateBridge bridge = __Hotfix_get_source_url_ios; return bridge != null ? bridge.__Gen_Delegate_Imp23(this) : _source_url_ios; }
        set { DelegateBridge bridge = __Hotfix_set_source_url_ios; if (bridge != null) bridge.__Gen_Delegate_Imp21(this, value); else _source_url_ios = value; }
    }
    public string source_url_android
    {
        get { DelegateBridge bridge = __Hotfix_get_source_url_android; return bridge != null ? bridge.__Gen_Delegate_Imp23(this) : _source_url_android; }
        set { DelegateBridge bridge = __Hotfix_set_source_url_android; if (bridge != null) bridge.__Gen_Delegate_Imp21(this, value); else _source_url_android = value; }
    }
    public string source_url_web
    {
        get { DelegateBridge bridge = __Hotfix_get_source_url_web; return bridge != null ? bridge.__Gen_Delegate_Imp23(this) : _source_url_web; }
        set { DelegateBridge bridge = __Hotfix_set_source_url_web; if (bridge != null) bridge.__Gen_Delegate_Imp21(this, value); else _source_url_web = value; }
    }
    public bool animation
    {
        // Bool getters call __Gen_Delegate_Imp20 and bool setters call __Gen_Delegate_Imp22.
        // Across int, string and bool properties, the class uses six distinct delegate methods in
        // all, two per value type.
        get { DelegateBridge bridge = __Hotfix_get_animation; return bridge != null ? bridge.__Gen_Delegate_Imp20(this) : _animation; }
        set { DelegateBridge bridge = __Hotfix_set_animation; if (bridge != null) bridge.__Gen_Delegate_Imp22(this, value); else _animation = value; }
    }
    public int place
    {
        // place is an int while place_height is a string, so any number held in place_height stays
        // text. No parsing or range check links the two.
        get { DelegateBridge bridge = __Hotfix_get_place; return bridge != null ? bridge.__Gen_Delegate_Imp60(this) : _place; }
        set { DelegateBridge bridge = __Hotfix_set_place; if (bridge != null) bridge.__Gen_Delegate_Imp49(this, value); else _place = value; }
    }
    public string place_height
    {
        get { DelegateBridge bridge = __Hotfix_get_place_height; return bridge != null ? bridge.__Gen_Delegate_Imp23(this) : _place_height; }
        set { DelegateBridge bridge = __Hotfix_set_place_height; if (bridge != null) bridge.__Gen_Delegate_Imp21(this, value); else _place_height = value; }
    }
    public string camera_images
    {
        get { DelegateBridge bridge = __Hotfix_get_camera_images; return bridge != null ? bridge.__Gen_Delegate_Imp23(this) : _camera_images; }
        set { DelegateBridge bridge = __Hotfix_set_camera_images; if (bridge != null) bridge.__Gen_Delegate_Imp21(this, value); else _camera_images = value; }
    }
    public string intro_short
    {
        get { DelegateBridge bridge = __Hotfix_get_intro_short; return bridge != null ? bridge.__Gen_Delegate_Imp23(this) : _intro_short; }
        set { DelegateBridge bridge = __Hotfix_set_intro_short; if (bridge != null) bridge.__Gen_Delegate_Imp21(this, value); else _intro_short = value; }
    }
    public string intro_images
    {
        get { DelegateBridge bridge = __Hotfix_get_intro_images; return bridge != null ? bridge.__Gen_Delegate_Imp23(this) : _intro_images; }
        set { DelegateBridge bridge = __Hotfix_set_intro_images; if (bridge != null) bridge.__Gen_Delegate_Imp21(this, value); else _intro_images = value; }
    }
    public string intro
    {
        get { DelegateBridge bridge = __Hotfix_get_intro; return bridge != null ? bridge.__Gen_Delegate_Imp23(this) : _intro; }
        set { DelegateBridge bridge = __Hotfix_set_intro; if (bridge != null) bridge.__Gen_Delegate_Imp21(this, value); else _intro = value; }
    }
    public int intro_type
    {
        // intro_type is kept as a raw int alongside the string intro fields. Any value, including
        // 0 on a new object, is stored and returned without checking.
        get { DelegateBridge bridge = __Hotfix_get_intro_type; return bridge != null ? bridge.__Gen_Delegate_Imp60(this) : _intro_type; }
        set { DelegateBridge bridge = __Hotfix_set_intro_type; if (bridge != null) bridge.__Gen_Delegate_Imp49(this, value); else _intro_type = value; }
    }
    public bool adsorption
    {
        get { DelegateBridge bridge = __Hotfix_get_adsorption; return bridge != null ? bridge.__Gen_Delegate_Imp20(this) : _adsorption; }
        set { DelegateBridge bridge = __Hotfix_set_adsorption; if (bridge != null) bridge.__Gen_Delegate_Imp22(this, value); else _adsorption = value; }
    }
    public int addtime
    {
        // addtime is a 32-bit int that is stored and returned unchanged. Nothing here converts it
        // or checks its range.
        get { DelegateBridge bridge = __Hotfix_get_addtime; return bridge != null ? bridge.__Gen_Delegate_Imp60(this) : _addtime; }
        set { DelegateBridge bridge = __Hotfix_set_addtime; if (bridge != null) bridge.__Gen_Delegate_Imp49(this, value); else _addtime = value; }
    }
    public string admin_name
    {
        get { DelegateBridge bridge = __Hotfix_get_admin_name; return bridge != null ? bridge.__Gen_Delegate_Imp23(this) : _admin_name; }
        set { DelegateBridge bridge = __Hotfix_set_admin_name; if (bridge != null) bridge.__Gen_Delegate_Imp21(this, value); else _admin_name = value; }
    }
    public bool is_hide
    {
        get { DelegateBridge bridge = __Hotfix_get_is_hide; return bridge != null ? bridge.__Gen_Delegate_Imp20(this) : _is_hide; }
        set { DelegateBridge bridge = __Hotfix_set_is_hide; if (bridge != null) bridge.__Gen_Delegate_Imp22(this, value); else _is_hide = value; }
    }
    public bool is_preferential
    {
        get { DelegateBridge bridge = __Hotfix_get_is_preferential; return bridge != null ? bridge.__Gen_Delegate_Imp20(this) : _is_preferential; }
        set { DelegateBridge bridge = __Hotfix_set_is_preferential; if (bridge != null) bridge.__Gen_Delegate_Imp22(this, value); else _is_preferential = value; }
    }
    public bool is_new
    {
        get { DelegateBridge bridge = __Hotfix_get_is_new; return bridge != null ? bridge.__Gen_Delegate_Imp20(this) : _is_new; }
        set { DelegateBridge bridge = __Hotfix_set_is_new; if (bridge != null) bridge.__Gen_Delegate_Imp22(this, value); else _is_new = value; }
    }
    public bool is_hot
    {
        get { DelegateBridge bridge = __Hotfix_get_is_hot; return bridge != null ? bridge.__Gen_Delegate_Imp20(this) : _is_hot; }
        set { DelegateBridge bridge = __Hotfix_set_is_hot; if (bridge != null) bridge.__Gen_Delegate_Imp22(this, value); else _is_hot = value; }
    }
    public bool is_boutique
    {
        get { DelegateBridge bridge = __Hotfix_get_is_boutique; return bridge != null ? bridge.__Gen_Delegate_Imp20(this) : _is_boutique; }
        set { DelegateBridge bridge = __Hotfix_set_is_boutique; if (bridge != null) bridge.__Gen_Delegate_Imp22(this, value); else _is_boutique = value; }
    }
    public string material_color_name
    {
        get { DelegateBridge bridge = __Hotfix_get_material_color_name; return bridge != null ? bridge.__Gen_Delegate_Imp23(this) : _material_color_name; }
        set { DelegateBridge bridge = __Hotfix_set_material_color_name; if (bridge != null) bridge.__Gen_Delegate_Imp21(this, value); else _material_color_name = value; }
    }
    public bool is_mall
    {
        // Like the other properties, is_mall needs its backing field plus a get and a set bridge
        // field to keep the same null-bridge pattern. Adding a property without its bridge fields
        // would make it the only accessor that no bridge can replace.
        get { DelegateBridge bridge = __Hotfix_get_is_mall; return bridge != null ? bridge.__Gen_Delegate_Imp20(this) : _is_mall; }
        // Like every setter here, the assignment returns nothing. A caller cannot tell from the
        // call whether the bridge or _is_mall received the value.
        set { DelegateBridge bridge = __Hotfix_set_is_mall; if (bridge != null) bridge.__Gen_Delegate_Imp22(this, value); else _is_mall = value; }
    }
}
