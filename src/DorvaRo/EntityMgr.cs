/*
 * Tracks the scene's entities in a dictionary keyed by id, alongside a separate list of ids that
 * are taken so new ids do not collide. OnInit registers the StageEntity components on objects
 * tagged StageObject when a scene first loads. OnSpawn creates entities at runtime, and
 * DeleteEntity and LeaveScene destroy their GameObjects and drop their records. AddEntity and
 * DeleteEntity keep the dictionary and the id list in step, while CreateID reserves an id in the
 * list only. LeaveScene, DeleteEntity and GetEntities each allow for entries that compare equal to
 * null.
 */
using System.Collections.Generic;
using UnityEngine;
namespace DorvaRo{
    public class EntityMgr
    {
        #region 初始化

        /// <summary>
        /// 当前的Player的ID
        /// </summary>
        private int _playerID;

        /// <summary>
        /// 保存场景中加载的的Entity的字典
        /// </summary>
        private Dictionary<int, BaseEntity> _entities = new Dictionary<int, BaseEntity>();
        /// <summary>
        /// 保存场景中ID编号，以保证不会产生相同的ID
        /// </summary>
        private List<int> _entityIDs = new List<int>();

        #endregion

        #region 一般方法
        /// <summary>
        /// 获取动作管理工具
        /// </summary>
        /// <value>动作管理工具</value>
        private ActorMgr _actorMgr
        {
            // Looked up from App on every access rather than stored.
            get { return App.ActorMgr; }
        }

        public void OnStart()
        {
        }

        /// <summary>
        /// 在第一次加载时，对已经存放在场景内的Entity进行初始化
        /// </summary>
        public void OnInit()
        {
            GameObject[] stageObjects = GameObject.FindGameObjectsWithTag(TagMgr.StageObject);
            if (stageObjects != null)
            {
                for (int i = 0; i < stageObjects.Length; i++)
                {
                    StageEntity stageEntity = stageObjects[i].GetComponent<StageEntity>();
                    // Objects with the tag but no StageEntity component are skipped.
                    if (stageEntity)
                    {
                        // Registered under the id already stored on the component, not one from
                        // CreateID. A repeated id replaces the earlier entry.
                        AddEntity(stageEntity.baseEntityData.id, stageEntity);

                        //为了让没模型的Stage可见,目前测试用(新添加的场景挂柱子)
                        StageModel data = new StageModel();
                        data.rootName = "Cube.prefab";
                        // Each StageEntity found is initialized with a new StageModel whose only
                        // set field is rootName; all other fields keep their defaults.
                        stageEntity.OnInit(data);
                    }
                }
            }
        }

        /// <summary>
        /// 对场景上的Entity进行更新操作
        /// </summary>
        public void OnUpdate()
        {
            
        }

        /// <summary>
        /// 离开场景，将保存的Entity进行清空
        /// </summary>
        public void LeaveScene()
        {
            foreach (BaseEntity entity in _entities.Values)
            {
                if (entity == null)
                {
                    //此处说明已经被别的地方给销毁了
                }
                else
                {
                    // Unity performs Destroy at the end of the frame, while the dictionary is
                    // cleared right away.
                    GameObject.Destroy(entity.gameObject);
                }
            }
            _entities.Clear();
            // Both stores are emptied, so CreateID can hand out the old scene's ids again.
            _entityIDs.Clear();
        }
        #endregion

        #region 管理Enenty
        /// <summary>
        /// 产生新的Entity造型
        /// </summary>
        /// <param name="type">Entity的类型</param>
        /// <param name="id">Entity的ID</param>
        /// <param name="position">Entity的产生位置</param>
        /// <param name="model">Entity的初始化数据</param>
        /// <returns>返回产生的物体</returns>
        public GameObject OnSpawn(EntityType type, int id, Vector3 position, BaseModel model = null)
        {
            GameObject newEntityGo = new GameObject();
            newEntityGo.transform.position = position;
            BaseEntity entity = null;
            switch (type)
            {
                case EntityType.Stage:
                    // A StageEntity component is attached for EntityType.Stage.
                    entity = newEntityGo.AddComponent<StageEntity>();
                    break;
            }

            // Registers the entity under id, replacing any entity already stored under that id.
            AddEntity(id, entity);

            // Writes the id into the entity's own data too, so the dictionary key and the entity's
            // id agree.
            entity.baseEntityData.id = id;

            // model may be null, which is its default.
            entity.OnInit(model);

            return newEntityGo;
        }

        /// <summary>
        /// 中途生成的Entity id时，生成新的不会重复的id
        /// </summary>
        /// <returns></returns>
        public int CreateID()
        {
            int id = 0;
            // The outer for loop runs its body exactly once.
            for (bool create = false; !create; create = true)
            {
                int index = 0;
                // Finds the smallest non-negative id not in the list by restarting the scan after
                // each hit. With ids [0, 2, 1]: 0 matches, so id becomes 1; the rescan hits 1, so
                // id becomes 2; the rescan hits 2, so id becomes 3; the next full scan finds no
                // match, and 3 is returned.
                while (index < _entityIDs.Count)
                {
                    if (_entityIDs[index] == id)
                    {
                        id = id + 1;
                        index = 0;
                    }
                    else
                    {
                        ++index;
                    }
                }
            }
            if (!_entityIDs.Contains(id))
            {
                // Reserves the id in the id list only; it has no dictionary entry until AddEntity
                // is called with it.
                _entityIDs.Add(id);
            }
            return id;
        }

        /// <summary>
        /// 通过ID来查找Entity
        /// </summary>
        /// <param name="id">Entity的ID</param>
        /// <returns>返回相应的Entity</returns>
        public BaseEntity GetEntityByID(int id)
        {
            if (_entities.ContainsKey(id))
            {
                return _entities[id];
            }
            // Returns null when the id has no entry.
            return null;
        }
        #region 增删Entity的方法
        /// <summary>
        /// 将产生的新的Entity加入，保证在其他地方可以调用到
        /// </summary>
        /// <param name="id">Entity的ID编号</param>
        /// <param name="entity">Entity的实例</param>
        public void AddEntity(int id, BaseEntity entity)
        {
            // An id already reserved by CreateID is accepted without being listed twice.
            if (!_entityIDs.Contains(id))
            {
                _entityIDs.Add(id);
            }
            if (_entities.ContainsKey(id))
            {
                // The old entity under this id is overwritten in the dictionary, not destroyed.
                _entities[id] = entity;
            }
            else
            {
                _entities.Add(id, entity);
            }
        }
        /// <summary>
        /// 删除相应的Entity实例
        /// </summary>
        /// <param name="id">Entity的ID编号</param>
        public void DeleteEntity(int id)
        {
            if (_entities.ContainsKey(id))
            {
                // An entity already destroyed elsewhere only has its entry and ID removed.
                if (_entities[id] != null)
                {
                    // Destroys the whole GameObject, not only the entity component.
                    GameObject.Destroy(_entities[id].gameObject);
                }

                _entities.Remove(id);
                _entityIDs.Remove(id);

            }
            // Also frees an id reserved by CreateID that never got a dictionary entry.
            if (_entityIDs.Contains(id))
            {
                _entityIDs.Remove(id);
            }
        }
        #endregion

        /// <summary>
        /// 获取当前场景中所有Entity,以ID号-Entity的格式表示
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, BaseEntity> GetEntities()
        {
            // Prunes null entries first; the ids of pruned entries stay reserved in the id list.
            RemoveInvalidEntity();
            // Returns the live internal dictionary, so any change a caller makes affects this
            // manager.
            return _entities;
        }

        /// <summary>
        /// 判断是否是同一类Entity合集
        /// </summary>
        /// <param name="type1"></param>
        /// <param name="type2"></param>
        /// <returns></returns>
        private bool IsTypeEqual(EntityType type1, EntityType type2)
        {
            return (type1 == type2);
        }

        /// <summary>
        /// 将实体管理类里被销毁的对象移除
        /// </summary>
        private void RemoveInvalidEntity()
        {
            // Keys are collected first and removed afterwards, because removing from a Dictionary
            // while enumerating its keys throws InvalidOperationException.
            List<int> invalidEntityIDList = new List<int>();

            foreach (int key in _entities.Keys)
            {
                if (_entities[key] == null && !invalidEntityIDList.Contains(key))
                {
                    invalidEntityIDList.Add(key);
                }
            }

            for (int i = 0; i < invalidEntityIDList.Count; ++i)
            {
                if (_entities.ContainsKey(invalidEntityIDList[i]))
                {
                    _entities.Remove(invalidEntityIDList[i]);
                }
            }
        }
        #endregion
    }
}
