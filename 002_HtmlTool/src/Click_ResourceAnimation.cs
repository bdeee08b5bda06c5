/*
 * Plays the Animation found on or under the object passed to Init when this collider is clicked
 * and released over it; before Init nothing plays.
 */
using UnityEngine;

/// <summary>
/// 可点的资源动画：点中这个碰撞体时播放动画物体上的动画
/// </summary>
public class Click_ResourceAnimation : MonoBehaviour
{
    GameObject aniObj;

    public void Init(GameObject obj)
    {
        aniObj = obj;
    }

    void OnMouseUpAsButton()
    {
        Animation ani = aniObj != null ? aniObj.GetComponentInChildren<Animation>() : null;
        if (ani != null)
        {
            ani.Play();
        }
    }
}
