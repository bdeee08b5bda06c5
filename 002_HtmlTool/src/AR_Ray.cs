/*
 * Makes physics raycasts from the main camera: one finds which ARGoods lies at the screen center,
 * the other casts from the first touch.
 */
using UnityEngine;

public class AR_Ray : SingletonMonoBehaviour<AR_Ray>
{
    //射线对象
    private Ray ray;
    //射线碰撞对象
    private RaycastHit hit;
    /// <summary>
    /// The middle of the screen as sized now, after any rotation or resize.
    /// </summary>
    Vector2 centerPos { get { return new Vector2(Screen.width * 0.5f, Screen.height * 0.5f); } }
    void Update()
    {

    }

    private void Start()
    {

    }

    public long Ray_Goods()
    {
        long back = -1;
        ray = Camera.main.ScreenPointToRay(centerPos);
        // Returns -1 when nothing on the PublicManager layer mask is hit or when the collider hit
        // has no ARGoods.
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, (int)SingletonMonoBehaviour<PublicManager>.Instance.layerMaskResourceAnimation))
        {
            if (hit.collider.GetComponent<ARGoods>())
            {
                back = hit.collider.GetComponent<ARGoods>().id;
            }
        }
        return back;
    }

    public void Ray_RayPalne()
    {
        // Only the first touch is used; with no touches, ray and hit keep their last values.
        if (Input.touchCount > 0)
        {
            ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
        }
        else { return; }
        // The result goes only into the hit field; the return value is discarded.
        Physics.Raycast(ray, out hit, Mathf.Infinity, (int)SingletonMonoBehaviour<PublicManager>.Instance.layerMaskAR_RayPalne);
    }
}
