/*
 * Model data for a shadow effect: an interval, a count, a per-item duration, a material name, x, y
 * and z values, and a target entity id.
 */
namespace DorvaRo
{
    public class InCompleteShadowModel:BaseModel
    {
        public float interval;
        public float count;
        public float itemDuration;
        public string metarialName;
        public float x;
        public float y;
        public float z;
        public int entityID;
    }
}
