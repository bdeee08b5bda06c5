/*
 * Describes one row of a SQLite table read and written through SQLite4Unity3d, where each public
 * get/set property below becomes a column with the same name.
 */
using SQLite4Unity3d;

public class model_sample
{
        /// <summary>
        /// sample_id is the table's primary key, so inserting a second row with an existing value
        /// fails unless the row is replaced instead.
        /// </summary>
        [PrimaryKey, NotNull]
        public int sample_id { get; set; }
        public string name { get; set; }
        public float area { get; set; }
        public float price { get; set; }
        public int community_id { get; set; }
        public string community { get; set; }
        public string images { get; set; }
        public string company_cid { get; set; }
        public string company_id { get; set; }
        public int sample_order { get; set; }
        public int version { get; set; }
        public int status { get; set; }
        public string uuid { get; set; }
        public int house_id { get; set; }
        public string intro { get; set; }
        public int style { get; set; }
        public int floor_plan { get; set; }
		public string effe_images { get; set; }
        public string isSelf { get; set; }
		public int boutique { get; set; }
        public int member_id {get;set;}
        public int org_sample_id {get;set;}
        /// <summary>
        /// SQLite has no boolean type, so the library stores these three flags as integers 0 and 1.
        /// </summary>
        public bool is_split {get;set;}
        public bool is_preset { get; set; }
        public bool is_draw { get; set; }
        public string sample_province { get; set; }         
        public string sample_city { get; set; }      
        public string sample_town { get; set; } 
}
