/*
 * Holds one category record as twenty-seven string properties, each of which can be redirected at
 * run time. Every getter and setter first reads its own static DelegateBridge field. When that
 * field is non-null, the call goes to it with the instance (and, for setters, the new value), and
 * the private backing field is not touched; otherwise the backing field is read or written
 * directly. The constructor follows the same pattern with one more static field. Because the
 * redirect fields are static, setting one changes the behaviour of every instance at once, and no
 * property depends on another or on call order.
 */
using System.Security.Cryptography;


using UnityEngine.Assertions;


using UnityEngine;
using UnityEngine.Video;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using IL;

/// <summary>
/// The class only holds data. Nothing in it validates, parses or supplies defaults, so each value
/// comes back exactly as the last non-redirected write stored it, and a property that was never
/// written returns null.
/// </summary>
public class net_category
{

	/// <summary>
	/// Every property below repeats this shape and differs only in its backing field and its pair
	/// of static redirect fields. A new property needs its own get and set static fields, because
	/// sharing one would route two properties through the same delegate.
	/// </summary>
	public string cat_id
	{
		get
		{
			// Copying the static field into a local means the null test and the call below use the
			// same reference. If another thread assigns the static field between the two, the call
			// still cannot land on null.
			DelegateBridge hotfixGetCatId = __Hotfix_get_cat_id;
			string result;
			// A non-null delegate takes over completely. The backing field is not read on this
			// path, so the result is whatever the delegate yields for this instance.
			if (hotfixGetCatId != null)
			{
				// Getters pass only the instance to __Gen_Delegate_Imp23. Setters pass the
				// instance and the value to __Gen_Delegate_Imp21. Every string property in the
				// class uses these same two methods.
				result = hotfixGetCatId.__Gen_Delegate_Imp23(this);
			}
			else
			{
				// On the fallback path the stored reference is returned as is, and it stays null
				// until something assigns it.
				result = this.catId;
			}
			return result;
		}
		set
		{
			// The setter checks a separate static field from the getter, so a getter can be
			// redirected while the setter still writes the field, or the reverse.
			DelegateBridge hotfixSetCatId = __Hotfix_set_cat_id;
			if (hotfixSetCatId != null)
			{
				// When the setter is redirected, catId is not written. Example: set "A" with no
				// redirect, set "B" while redirected, then clear both redirects, and cat_id reads
				// "A" again.
				hotfixSetCatId.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				// The value is stored as given, including null or empty, with no trimming or
				// checks.
				this.catId = value;
			}
		}
	}

	public string cat_name
	{
		get
		{
			DelegateBridge hotfixGetCatName = __Hotfix_get_cat_name;
			string result;
			if (hotfixGetCatName != null)
			{
				result = hotfixGetCatName.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.catName;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetCatName = __Hotfix_set_cat_name;
			if (hotfixSetCatName != null)
			{
				hotfixSetCatName.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.catName = value;
			}
		}
	}

	/// <summary>
	/// The backing field is called keywordsValue because the camelCase form of "keywords" is the
	/// property name itself, which C# would reject as a duplicate member. The same applies to
	/// styleValue and gradeValue.
	/// </summary>
	public string keywords
	{
		get
		{
			DelegateBridge hotfixGetKeywords = __Hotfix_get_keywords;
			string result;
			if (hotfixGetKeywords != null)
			{
				result = hotfixGetKeywords.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.keywordsValue;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetKeywords = __Hotfix_set_keywords;
			if (hotfixSetKeywords != null)
			{
				hotfixSetKeywords.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.keywordsValue = value;
			}
		}
	}

	public string cat_desc
	{
		get
		{
			DelegateBridge hotfixGetCatDesc = __Hotfix_get_cat_desc;
			string result;
			if (hotfixGetCatDesc != null)
			{
				result = hotfixGetCatDesc.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.catDesc;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetCatDesc = __Hotfix_set_cat_desc;
			if (hotfixSetCatDesc != null)
			{
				hotfixSetCatDesc.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.catDesc = value;
			}
		}
	}

	/// <summary>
	/// The parent link is kept as text. Nothing here checks that it names an existing category or
	/// differs from cat_id, so values that point to themselves or to nothing pass through
	/// unchanged.
	/// </summary>
	public string parent_id
	{
		get
		{
			DelegateBridge hotfixGetParentId = __Hotfix_get_parent_id;
			string result;
			if (hotfixGetParentId != null)
			{
				result = hotfixGetParentId.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.parentId;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetParentId = __Hotfix_set_parent_id;
			if (hotfixSetParentId != null)
			{
				hotfixSetParentId.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.parentId = value;
			}
		}
	}

	/// <summary>
	/// The value is kept as a string with no numeric conversion. A caller comparing raw values as
	/// strings gets ordinal order, in which "10" sorts before "9", so numeric ordering needs a
	/// parse first.
	/// </summary>
	public string sort_order
	{
		get
		{
			DelegateBridge hotfixGetSortOrder = __Hotfix_get_sort_order;
			string result;
			if (hotfixGetSortOrder != null)
			{
				result = hotfixGetSortOrder.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.sortOrder;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetSortOrder = __Hotfix_set_sort_order;
			if (hotfixSetSortOrder != null)
			{
				hotfixSetSortOrder.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.sortOrder = value;
			}
		}
	}

	public string template_file
	{
		get
		{
			DelegateBridge hotfixGetTemplateFile = __Hotfix_get_template_file;
			string result;
			if (hotfixGetTemplateFile != null)
			{
				result = hotfixGetTemplateFile.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.templateFile;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetTemplateFile = __Hotfix_set_template_file;
			if (hotfixSetTemplateFile != null)
			{
				hotfixSetTemplateFile.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.templateFile = value;
			}
		}
	}

	public string measure_unit
	{
		get
		{
			DelegateBridge hotfixGetMeasureUnit = __Hotfix_get_measure_unit;
			string result;
			if (hotfixGetMeasureUnit != null)
			{
				result = hotfixGetMeasureUnit.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.measureUnit;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetMeasureUnit = __Hotfix_set_measure_unit;
			if (hotfixSetMeasureUnit != null)
			{
				hotfixSetMeasureUnit.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.measureUnit = value;
			}
		}
	}

	/// <summary>
	/// Flag-like values are strings too, so "1", "true" and "" are simply different text here, and
	/// the reader of the property decides what each means. The same holds for is_show, is_top_style
	/// and is_top_show.
	/// </summary>
	public string show_in_nav
	{
		get
		{
			DelegateBridge hotfixGetShowInNav = __Hotfix_get_show_in_nav;
			string result;
			if (hotfixGetShowInNav != null)
			{
				result = hotfixGetShowInNav.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.showInNav;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetShowInNav = __Hotfix_set_show_in_nav;
			if (hotfixSetShowInNav != null)
			{
				hotfixSetShowInNav.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.showInNav = value;
			}
		}
	}

	public string style
	{
		get
		{
			DelegateBridge hotfixGetStyle = __Hotfix_get_style;
			string result;
			if (hotfixGetStyle != null)
			{
				result = hotfixGetStyle.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.styleValue;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetStyle = __Hotfix_set_style;
			if (hotfixSetStyle != null)
			{
				hotfixSetStyle.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.styleValue = value;
			}
		}
	}

	public string is_show
	{
		get
		{
			DelegateBridge hotfixGetIsShow = __Hotfix_get_is_show;
			string result;
			if (hotfixGetIsShow != null)
			{
				result = hotfixGetIsShow.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.isShow;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetIsShow = __Hotfix_set_is_show;
			if (hotfixSetIsShow != null)
			{
				hotfixSetIsShow.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.isShow = value;
			}
		}
	}

	/// <summary>
	/// grade is a string like the rest. Values such as "2" and "02" are stored and returned as
	/// different strings, and any level arithmetic needs a parse by the caller.
	/// </summary>
	public string grade
	{
		get
		{
			DelegateBridge hotfixGetGrade = __Hotfix_get_grade;
			string result;
			if (hotfixGetGrade != null)
			{
				result = hotfixGetGrade.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.gradeValue;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetGrade = __Hotfix_set_grade;
			if (hotfixSetGrade != null)
			{
				hotfixSetGrade.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.gradeValue = value;
			}
		}
	}

	public string filter_attr
	{
		get
		{
			DelegateBridge hotfixGetFilterAttr = __Hotfix_get_filter_attr;
			string result;
			if (hotfixGetFilterAttr != null)
			{
				result = hotfixGetFilterAttr.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.filterAttr;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetFilterAttr = __Hotfix_set_filter_attr;
			if (hotfixSetFilterAttr != null)
			{
				hotfixSetFilterAttr.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.filterAttr = value;
			}
		}
	}

	public string is_top_style
	{
		get
		{
			DelegateBridge hotfixGetIsTopStyle = __Hotfix_get_is_top_style;
			string result;
			if (hotfixGetIsTopStyle != null)
			{
				result = hotfixGetIsTopStyle.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.isTopStyle;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetIsTopStyle = __Hotfix_set_is_top_style;
			if (hotfixSetIsTopStyle != null)
			{
				hotfixSetIsTopStyle.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.isTopStyle = value;
			}
		}
	}

	public string top_style_tpl
	{
		get
		{
			DelegateBridge hotfixGetTopStyleTpl = __Hotfix_get_top_style_tpl;
			string result;
			if (hotfixGetTopStyleTpl != null)
			{
				result = hotfixGetTopStyleTpl.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.topStyleTpl;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetTopStyleTpl = __Hotfix_set_top_style_tpl;
			if (hotfixSetTopStyleTpl != null)
			{
				hotfixSetTopStyleTpl.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.topStyleTpl = value;
			}
		}
	}

	public string style_icon
	{
		get
		{
			DelegateBridge hotfixGetStyleIcon = __Hotfix_get_style_icon;
			string result;
			if (hotfixGetStyleIcon != null)
			{
				result = hotfixGetStyleIcon.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.styleIcon;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetStyleIcon = __Hotfix_set_style_icon;
			if (hotfixSetStyleIcon != null)
			{
				hotfixSetStyleIcon.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.styleIcon = value;
			}
		}
	}

	public string cat_icon
	{
		get
		{
			DelegateBridge hotfixGetCatIcon = __Hotfix_get_cat_icon;
			string result;
			if (hotfixGetCatIcon != null)
			{
				result = hotfixGetCatIcon.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.catIcon;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetCatIcon = __Hotfix_set_cat_icon;
			if (hotfixSetCatIcon != null)
			{
				hotfixSetCatIcon.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.catIcon = value;
			}
		}
	}

	public string is_top_show
	{
		get
		{
			DelegateBridge hotfixGetIsTopShow = __Hotfix_get_is_top_show;
			string result;
			if (hotfixGetIsTopShow != null)
			{
				result = hotfixGetIsTopShow.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.isTopShow;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetIsTopShow = __Hotfix_set_is_top_show;
			if (hotfixSetIsTopShow != null)
			{
				hotfixSetIsTopShow.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.isTopShow = value;
			}
		}
	}

	public string category_links
	{
		get
		{
			DelegateBridge hotfixGetCategoryLinks = __Hotfix_get_category_links;
			string result;
			if (hotfixGetCategoryLinks != null)
			{
				result = hotfixGetCategoryLinks.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.categoryLinks;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetCategoryLinks = __Hotfix_set_category_links;
			if (hotfixSetCategoryLinks != null)
			{
				hotfixSetCategoryLinks.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.categoryLinks = value;
			}
		}
	}

	public string category_topic
	{
		get
		{
			DelegateBridge hotfixGetCategoryTopic = __Hotfix_get_category_topic;
			string result;
			if (hotfixGetCategoryTopic != null)
			{
				result = hotfixGetCategoryTopic.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.categoryTopic;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetCategoryTopic = __Hotfix_set_category_topic;
			if (hotfixSetCategoryTopic != null)
			{
				hotfixSetCategoryTopic.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.categoryTopic = value;
			}
		}
	}

	public string pinyin_keyword
	{
		get
		{
			DelegateBridge hotfixGetPinyinKeyword = __Hotfix_get_pinyin_keyword;
			string result;
			if (hotfixGetPinyinKeyword != null)
			{
				result = hotfixGetPinyinKeyword.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.pinyinKeyword;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetPinyinKeyword = __Hotfix_set_pinyin_keyword;
			if (hotfixSetPinyinKeyword != null)
			{
				hotfixSetPinyinKeyword.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.pinyinKeyword = value;
			}
		}
	}

	public string cat_alias_name
	{
		get
		{
			DelegateBridge hotfixGetCatAliasName = __Hotfix_get_cat_alias_name;
			string result;
			if (hotfixGetCatAliasName != null)
			{
				result = hotfixGetCatAliasName.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.catAliasName;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetCatAliasName = __Hotfix_set_cat_alias_name;
			if (hotfixSetCatAliasName != null)
			{
				hotfixSetCatAliasName.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.catAliasName = value;
			}
		}
	}

	/// <summary>
	/// The rate is stored as text with no range or format enforced. "0.05", "5%" and "" are all
	/// accepted and returned unchanged.
	/// </summary>
	public string commission_rate
	{
		get
		{
			DelegateBridge hotfixGetCommissionRate = __Hotfix_get_commission_rate;
			string result;
			if (hotfixGetCommissionRate != null)
			{
				result = hotfixGetCommissionRate.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.commissionRate;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetCommissionRate = __Hotfix_set_commission_rate;
			if (hotfixSetCommissionRate != null)
			{
				hotfixSetCommissionRate.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.commissionRate = value;
			}
		}
	}

	public string touch_icon
	{
		get
		{
			DelegateBridge hotfixGetTouchIcon = __Hotfix_get_touch_icon;
			string result;
			if (hotfixGetTouchIcon != null)
			{
				result = hotfixGetTouchIcon.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.touchIcon;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetTouchIcon = __Hotfix_set_touch_icon;
			if (hotfixSetTouchIcon != null)
			{
				hotfixSetTouchIcon.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.touchIcon = value;
			}
		}
	}

	/// <summary>
	/// cate_title, cate_keywords and cate_description sit beside cat_name, keywords and cat_desc
	/// but have their own backing fields and redirect pairs. Writing one of these does not change
	/// its counterpart.
	/// </summary>
	public string cate_title
	{
		get
		{
			DelegateBridge hotfixGetCateTitle = __Hotfix_get_cate_title;
			string result;
			if (hotfixGetCateTitle != null)
			{
				result = hotfixGetCateTitle.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.cateTitle;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetCateTitle = __Hotfix_set_cate_title;
			if (hotfixSetCateTitle != null)
			{
				hotfixSetCateTitle.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.cateTitle = value;
			}
		}
	}

	public string cate_keywords
	{
		get
		{
			DelegateBridge hotfixGetCateKeywords = __Hotfix_get_cate_keywords;
			string result;
			if (hotfixGetCateKeywords != null)
			{
				result = hotfixGetCateKeywords.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.cateKeywords;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetCateKeywords = __Hotfix_set_cate_keywords;
			if (hotfixSetCateKeywords != null)
			{
				hotfixSetCateKeywords.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.cateKeywords = value;
			}
		}
	}

	public string cate_description
	{
		get
		{
			DelegateBridge hotfixGetCateDescription = __Hotfix_get_cate_description;
			string result;
			if (hotfixGetCateDescription != null)
			{
				result = hotfixGetCateDescription.__Gen_Delegate_Imp23(this);
			}
			else
			{
				result = this.cateDescription;
			}
			return result;
		}
		set
		{
			DelegateBridge hotfixSetCateDescription = __Hotfix_set_cate_description;
			if (hotfixSetCateDescription != null)
			{
				hotfixSetCateDescription.__Gen_Delegate_Imp21(this, value);
			}
			else
			{
				this.cateDescription = value;
			}
		}
	}

	/// <summary>
	/// The backing fields need no setup because they all default to null. The only work is the
	/// optional redirect, which runs after the runtime has zeroed the fields, so anything it
	/// assigns is already in place when new returns.
	/// </summary>
	public net_category()
	{
		// This uses the same local-copy pattern as the properties. With no redirect set,
		// construction leaves every property null.
		DelegateBridge hotfixCtor = _c__Hotfix_ctor;
		if (hotfixCtor != null)
		{
			// __Gen_Delegate_Imp10 receives only the instance, since the constructor has no
			// parameters to forward.
			hotfixCtor.__Gen_Delegate_Imp10(this);
		}
	}

	/// <summary>
	/// This is the backing store for cat_id. Each of the twenty-seven private fields here is used
	/// only by the non-redirected branches above, and by exactly one getter and one setter.
	/// </summary>
	private string catId;

	private string catName;

	private string keywordsValue;

	private string catDesc;

	private string parentId;

	private string sortOrder;

	private string templateFile;

	private string measureUnit;

	private string showInNav;

	private string styleValue;

	private string isShow;

	private string gradeValue;

	private string filterAttr;

	private string isTopStyle;

	private string topStyleTpl;

	private string styleIcon;

	private string catIcon;

	private string isTopShow;

	private string categoryLinks;

	private string categoryTopic;

	private string pinyinKeyword;

	private string catAliasName;

	private string commissionRate;

	private string touchIcon;

	private string cateTitle;

	private string cateKeywords;

	private string cateDescription;

	/// <summary>
	/// These are the class-wide redirect slots, one per accessor: two per property plus one for the
	/// constructor, fifty-five in all. Being static, a value placed here applies to every
	/// net_category instance. The accessors test for null on each call, so assigning or clearing a
	/// slot takes effect on the next access.
	/// </summary>
	private static DelegateBridge __Hotfix_get_cat_id;

	private static DelegateBridge __Hotfix_set_cat_id;

	private static DelegateBridge __Hotfix_get_cat_name;

	private static DelegateBridge __Hotfix_set_cat_name;

	private static DelegateBridge __Hotfix_get_keywords;

	private static DelegateBridge __Hotfix_set_keywords;

	private static DelegateBridge __Hotfix_get_cat_desc;

	private static DelegateBridge __Hotfix_set_cat_desc;

	private static DelegateBridge __Hotfix_get_parent_id;

	private static DelegateBridge __Hotfix_set_parent_id;

	private static DelegateBridge __Hotfix_get_sort_order;

	private static DelegateBridge __Hotfix_set_sort_order;

	private static DelegateBridge __Hotfix_get_template_file;

	private static DelegateBridge __Hotfix_set_template_file;

	private static DelegateBridge __Hotfix_get_measure_unit;

	private static DelegateBridge __Hotfix_set_measure_unit;

	private static DelegateBridge __Hotfix_get_show_in_nav;

	private static DelegateBridge __Hotfix_set_show_in_nav;

	private static DelegateBridge __Hotfix_get_style;

	private static DelegateBridge __Hotfix_set_style;

	private static DelegateBridge __Hotfix_get_is_show;

	private static DelegateBridge __Hotfix_set_is_show;

	private static DelegateBridge __Hotfix_get_grade;

	private static DelegateBridge __Hotfix_set_grade;

	private static DelegateBridge __Hotfix_get_filter_attr;

	private static DelegateBridge __Hotfix_set_filter_attr;

	private static DelegateBridge __Hotfix_get_is_top_style;

	private static DelegateBridge __Hotfix_set_is_top_style;

	private static DelegateBridge __Hotfix_get_top_style_tpl;

	private static DelegateBridge __Hotfix_set_top_style_tpl;

	private static DelegateBridge __Hotfix_get_style_icon;

	private static DelegateBridge __Hotfix_set_style_icon;

	private static DelegateBridge __Hotfix_get_cat_icon;

	private static DelegateBridge __Hotfix_set_cat_icon;

	private static DelegateBridge __Hotfix_get_is_top_show;

	private static DelegateBridge __Hotfix_set_is_top_show;

	private static DelegateBridge __Hotfix_get_category_links;

	private static DelegateBridge __Hotfix_set_category_links;

	private static DelegateBridge __Hotfix_get_category_topic;

	private static DelegateBridge __Hotfix_set_category_topic;

	private static DelegateBridge __Hotfix_get_pinyin_keyword;

	private static DelegateBridge __Hotfix_set_pinyin_keyword;

	private static DelegateBridge __Hotfix_get_cat_alias_name;

	private static DelegateBridge __Hotfix_set_cat_alias_name;

	private static DelegateBridge __Hotfix_get_commission_rate;

	private static DelegateBridge __Hotfix_set_commission_rate;

	private static DelegateBridge __Hotfix_get_touch_icon;

	private static DelegateBridge __Hotfix_set_touch_icon;

	private static DelegateBridge __Hotfix_get_cate_title;

	private static DelegateBridge __Hotfix_set_cate_title;

	private static DelegateBridge __Hotfix_get_cate_keywords;

	private static DelegateBridge __Hotfix_set_cate_keywords;

	private static DelegateBridge __Hotfix_get_cate_description;

	private static DelegateBridge __Hotfix_set_cate_description;

	/// <summary>
	/// Only the constructor reads this field, once per new instance. Changing it affects objects
	/// created afterwards, not ones already built.
	/// </summary>
	private static DelegateBridge _c__Hotfix_ctor;
}
