/*
 * Holds plain data shapes for a table exchange. JsonClass collects tables, each a name and
 * version, together with community, platform and company values, while AckData holds one list of
 * records per table kind.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;

public class JHTablesList
{
    public class TableClass
    {
        public string name { get; set; }
        public long version { get; set; }
        /// <summary>
        /// Stores name and version exactly as given, with no checks.
        /// </summary>
        public TableClass(string n, long v)
        {
            name = n;
            version = v;
        }
    }

    public class JsonClass
    {
        public List<TableClass> tables { get; set; }
        public int community { get; set; }
        public string platform { get; set; }
        public int company_id { get; set; }

        public JsonClass()
        {
            // Starts with an empty list so callers can add tables without a null check.
            tables = new List<TableClass>();
            // Community and platform are read once, when the object is built, so later changes to
            // those static values are not picked up.
            community = UserDataMgr.Community;
            platform = AppConst.Platform;
            company_id = 95;
            // Logs the platform every time an instance is created.
            Debugger.Log("curr platform..." + platform);
        }
    }

    public class AckData
    {
        public List<model_goods> goods { get; set; }
        public List<model_plug_ad> plug_ad { get; set; }
        public List<model_category> category { get; set; }
        public List<model_sample_room> sample_room { get; set; }
        public List<model_sample> sample { get; set; }
        public List<model_client_conf> client_conf { get; set; }
        public List<model_plug_adtype> plug_adtype { get; set; }
        public List<model_house> house { get; set; }
        public List<model_community> community { get; set; }
        public List<model_house_room> house_room { get; set; }
        public List<model_sample_room_config> sample_room_config { get; set; }
        public List<community_building_config> community_building_config { get; set; }
        public List<model_order> order { get; set; }
        public List<model_order_goods> order_goods { get; set; }
        public List<model_panorama> panorama { get; set; }
        public List<model_panorama_room_goods> panorama_room_goods { get; set; }
        public List<model_company> company { get; set; }
        public List<model_region> region { get; set; }
        public List<model_designer> designer { get; set; }
        public List<model_favorites> favorites { get; set; }

        /// <summary>
        /// Leaves every list null until something assigns it, so readers must check for null.
        /// </summary>
        public AckData()
        {

        }

    }
}
