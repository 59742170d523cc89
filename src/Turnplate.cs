/*
 * Spins a turnplate at a random stage-defined speed and may place a random buff item on it.
 * OnEnable sets the speed, direction, item and starting angle, and Update keeps rotating at the
 * shared rate. ItemCollided grants the item's buff and removes the item, while OnDisable discards
 * any unused item.
 */
using UnityEngine;

public class Turnplate : MonoBehaviour {

    public Transform[] itemTransforms;
    [HideInInspector]
    public GameObject itemGameObject;
    private int buffId;
    private ItemData itemData;

    private float rotationSpeed;

    public Collider[] colliders;
    public bool enable = true;
    /// <summary>
    /// True when the object is this turnplate itself or owns one of its listed colliders.
    /// </summary>
    public bool IsMyCollision(GameObject go) {

        if (go == this.gameObject)
            return true;
        for(int i=0;i<colliders.Length;++i)
        {
            if (go == colliders[i].gameObject)
                return true;
        }
        return false;
    }

    public void ItemCollided()
    {
        BuffManager.instance.AddBuff(buffId, itemData.duration);
        Destroy(itemGameObject);
        itemGameObject = null;
    }

    void OnEnable() {
        int max, min;
        max = (int)StageConfig.GetStageData().rotationSpeedMax;
        min = (int)StageConfig.GetStageData().rotationSpeedMin;
        rotationSpeed = cs.random.Next(min, max);
        if(cs.random.Next(0,100)>= 50)
        {
            rotationSpeed = -rotationSpeed;
        }
        if (cs.itemEnable)
        {
            // An item appears only once enough turnplates exist overall, a probability roll passes
            // and anchors are assigned.
            if (Battle.instance.allTurnplateCount >= ItemConfig.StartCount && cs.random.NextDouble() < ItemConfig.Probability
            && itemTransforms != null && itemTransforms.Length > 0)
            {
                ItemData[] allItemDatas = ItemConfig.GetAllItemDatas();
                // The chosen array index doubles as the buff id later passed to BuffManager.
                buffId = cs.random.Next(0, allItemDatas.Length);
                itemData = allItemDatas[buffId];
                UnityEngine.Object prefab = Resources.Load(string.Format("Item/{0}", itemData.buffType.ToString()));
                GameObject item = Instantiate(prefab) as GameObject;
                item.transform.SetParent(itemTransforms[cs.random.Next(0, itemTransforms.Length)], false);
                itemGameObject = item;
            }
        }
        RotateZ(cs.random.Next(0, 360));
    }

    private void RotateZ(float z)
    {
        Vector3 zt = new Vector3(0, 0, z);
        transform.Rotate(zt);
        if (null != itemGameObject)
        {
            // The item turns back by the same angle to offset the plate's spin.
            itemGameObject.transform.Rotate(Vector3.zero - zt);
        }
    }
    // Update is called once per frame
    void Update () {
        // Multiplying by deltaTime makes rotationSpeed degrees per second, and a rate of 0 halts
        // the plate.
        RotateZ(rotationSpeed * Time.deltaTime * cs.globleTurnplateRotationSpeedRate);
    }

    void OnDisable() {
        // Clears the item fields so that a later enable starts without an item.
        if(null != itemGameObject)
        {
            Destroy(itemGameObject);
            itemGameObject = null;
            buffId = 0;
            itemData = null;
        }
    }
}
