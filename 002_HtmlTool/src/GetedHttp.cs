/*
 * Holds a response with a numeric code, a message and untyped data.
 */
using UnityEngine;

public class GetedHttp {
    public int code { get; set; }

    public string msg { get; set; }

    public object data { get; set; }
}
