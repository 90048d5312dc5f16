using UnityEngine;

namespace DorvaRo
{
    /// <summary>
    /// An object of the scene that EntityMgr keeps by ID: baseEntityData holds its ID, OnInit
    /// hands it its model.
    /// </summary>
    public class BaseEntity : MonoBehaviour
    {
        public BaseModel baseEntityData = new BaseModel();

        protected BaseModel _model;

        public virtual void OnInit(BaseModel model)
        {
            _model = model;
        }
    }
}
