/*
 * Holds one order record as a plain data row for the SQLite4Unity3d object mapper, which reads and
 * writes each public property as a column of the same name. Every property only stores to or
 * returns its backing field, with no checks. Rows are identified by the string uuid, not by
 * order_id.
 */
using SQLite4Unity3d;

public class model_order
{
    #region Model
    /// <summary>
    /// No field has an initialiser, so a new instance starts with zero for every number and null
    /// for every string until the caller or the mapper fills it in.
    /// </summary>
    private int _order_id;
    private int _community_id;
    private int _sample_id;
    private int _building_id;
    /// <summary>
    /// Money amounts are integers, so this field cannot hold a fractional part.
    /// </summary>
    private int _total_money;
    private string _buyers_name;
    private string _buyers_address;
    private string _buyers_contact_phone;
    private int _pay_money;
    private string _style_name;
    private int _order_type;
    private string _uuid;
    /// <summary>
    /// Despite the name, this is an ordinary column with no key or unique attribute, so duplicate
    /// values are accepted.
    /// </summary>
    public int order_id
    {
        set { _order_id = value; }
        get { return _order_id; }
    }
    public int community_id
    {
        set { _community_id = value; }
        get { return _community_id; }
    }
    public int sample_id
    {
        set { _sample_id = value; }
        get { return _sample_id; }
    }
    public int building_id
    {
        set { _building_id = value; }
        get { return _building_id; }
    }
    public int total_money
    {
        set { _total_money = value; }
        get { return _total_money; }
    }
    public string buyers_name
    {
        set { _buyers_name = value; }
        get { return _buyers_name; }
    }
    public string buyers_address
    {
        set { _buyers_address = value; }
        get { return _buyers_address; }
    }
    public string buyers_contact_phone
    {
        set { _buyers_contact_phone = value; }
        get { return _buyers_contact_phone; }
    }
    public int pay_money
    {
        set { _pay_money = value; }
        get { return _pay_money; }
    }
    public string style_name
    {
        set { _style_name = value; }
        get { return _style_name; }
    }
    public int order_type
    {
        set { _order_type = value; }
        get { return _order_type; }
    }
    /// <summary>
    /// The uuid is the table's primary key, so inserting a second row with the same uuid breaks the
    /// key constraint. NotNull makes the column reject null, so uuid must be set before saving.
    /// </summary>
    [PrimaryKey]
    [NotNull]
    public string uuid
    {
        set { _uuid = value; }
        get { return _uuid; }
    }
    #endregion Model
}
