/*
 * A serializable snapshot of a level object's transform and sprite name. StoreValues captures
 * world x and y, Euler angles, local scale and the sprite name. Initialize writes position,
 * rotation and scale back with z set to 0, and leaves the sprite to callers through GetSpriteName.
 */
using UnityEngine;

[System.Serializable]
public class LevelObjectContainer
{
    public enum ObjectType { Platform, LeftWall, RightWall, Background, LightStreak, Parallax };
    public ObjectType objType;

    [SerializeField]
    protected float[] pos = new float[2];
    [SerializeField]
    protected float[] rot = new float[3];
    [SerializeField]
    protected float[] scale = new float[3];

    protected string spriteName;

    public virtual void StoreValues(GameObject gameObj)
    {
        pos[0] = gameObj.transform.position.x;
        pos[1] = gameObj.transform.position.y;
        rot[0] = gameObj.transform.eulerAngles.x;
        rot[1] = gameObj.transform.eulerAngles.y;
        rot[2] = gameObj.transform.eulerAngles.z;
        scale[0] = gameObj.transform.localScale.x;
        scale[1] = gameObj.transform.localScale.y;
        scale[2] = gameObj.transform.localScale.z;

        // The object must have a SpriteRenderer with a sprite assigned.
        spriteName = gameObj.GetComponent<SpriteRenderer>().sprite.name;
    }

    public virtual void Initialize(GameObject gameObj)
    {
        gameObj.transform.position = new Vector3(pos[0], pos[1], 0);
        gameObj.transform.eulerAngles = new Vector3(rot[0], rot[1], rot[2]);
        gameObj.transform.localScale = new Vector3(scale[0], scale[1], scale[2]);
    }

    public virtual string GetSpriteName()
    {
        return spriteName;
    }
}
