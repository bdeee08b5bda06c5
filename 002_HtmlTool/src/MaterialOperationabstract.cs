/*
 * Drives a mesh renderer's main texture through the "_MainTex" slot: it assigns textures with
 * repeat wrapping and sets tiling or offset, shifts the offset by a step, and passes a rotation
 * angle to the shader. moveuv reads the main camera's yaw and the mouse axes, GetDir rotates that
 * delta, and MoveUv adds it to the current offset, so repeated calls scroll the texture.
 */
using UnityEngine;
public class MaterialOperationabstract
{
    Texture texture;
    const string MaiTexureName= "_MainTex";
    
    public MaterialOperationabstract(Vector3 scenceSize)
    {
        ScenceSize = scenceSize;
    }

    Vector3 ScenceSize;

    public virtual void ChangeMateralMainTexutre(Material matier,Texture texture,GameObject obj)
    {
        Material mat;
        // MeshRenderer.material returns this renderer's own material instance, so other objects
        // sharing the material are not changed; a missing MeshRenderer throws here.
        mat = obj.GetComponent<MeshRenderer>().material;
        mat.SetTexture(MaiTexureName, texture);
        mat.mainTexture.wrapMode = TextureWrapMode.Repeat;
        BoxCollider boxCollider = obj.GetComponent<BoxCollider>();

        Debugger.Log(texture.width);
        Debugger.Log(texture.height);
        // Tiling is 1024 divided by each texture side, e.g. a 512x256 texture gets (2, 4) and
        // repeats twice across and four times down; the Repeat wrap set above makes the extra
        // tiles show.
        mat.SetTextureScale(MaiTexureName, new Vector2( (1024f/texture.width) , (1024f/ texture.height)  ));
    }

    public virtual void ChangeMateralMainTexutre(GameObject obj, Texture texut)
    {
        
        Material mat;
       
        mat = obj.GetComponent<MeshRenderer>().material;
        mat.SetTexture(MaiTexureName, texut);
        mat.mainTexture.wrapMode = TextureWrapMode.Repeat;
        BoxCollider boxCollider =  obj.GetComponent<BoxCollider>();
        if (boxCollider == null)
        {
            // A newly added BoxCollider fits itself to the mesh bounds, so its size can be read
            // straight away.
            boxCollider= obj.AddComponent<BoxCollider>();
        }
     
        mat.SetTextureOffset(MaiTexureName, new Vector2(boxCollider.size.x, boxCollider.size.y));

    }
    public virtual void MoveUv( Material mateir,Vector2 moveto)
    {
       var oroffset= mateir.GetTextureOffset(MaiTexureName);
        // The step is added to the existing offset, so successive calls accumulate.
        mateir.SetTextureOffset(MaiTexureName, moveto+ oroffset);
    }


    public void RotateUV(Material mateir,float Degree)
    {
        // Degrees become radians before reaching the shader, e.g. 90 gives about 1.5708.
        float RotationSpeed= Mathf.Deg2Rad * Degree;

        mateir.SetFloat("_RotationSpeed", RotationSpeed);
    }
    public void moveuv(GameObject temobj)
    {
        var position = Camera.main.gameObject.transform;

        var from = new Vector3(0, 0, position.position.normalized.z);

        var to = new Vector3(0, 0, temobj.transform.position.z);


        var Axisdegree = Vector3.Angle(from, to);

        var rectDegree = Camera.main.gameObject.transform.rotation.eulerAngles.y;

        var moveX = Input.GetAxis("Mouse X") * Time.deltaTime;
        var moveY = Input.GetAxis("Mouse Y") * Time.deltaTime;//手机垂直方向上移动，而且为了看得更正常改成了y轴移动

        var faceDir = GetDir(rectDegree, new Vector2(moveX, moveY), Axisdegree);

        temobj.GetComponent<MeshRenderer>().material.mainTexture.wrapMode = TextureWrapMode.Repeat;

        MoveUv(temobj.GetComponent<MeshRenderer>().material , faceDir);
    }

    private Vector2 GetDir(float degreee, Vector2 res, float Axisdegree)
    {
        Vector2 fac = new Vector2(1, 1);
        // eulerAngles.y lies in [0, 360), so one branch always matches; each further quarter turn
        // of the camera rotates the delta another 90 degrees, e.g. at 135 degrees (0.1, 0.2)
        // becomes (0.2, -0.1).
        if (degreee <= 90)

        {
            fac = res;
        }
        else if (90 < degreee && degreee <= 180)
        {
            fac = new Vector2(res.y, -res.x);
        }
        else if (180 < degreee && degreee <= 270)
        {
            fac = new Vector2(-res.x, -res.y);
        }
        else if (270 < degreee && degreee <= 360)
        {
            fac = new Vector2(-res.y, res.x);
        }
        return new Vector2(fac.x * 1, 1 * fac.y);
    }

    public void moveMatVeritcals(GameObject temobj)
    {
    }
}
