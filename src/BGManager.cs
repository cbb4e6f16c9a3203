/*
 * Spawns background clouds from a fixed pool. Start builds 20 inactive clouds, then schedules
 * GenerateCloud every 3 seconds after a 5-second delay. Each call may take a cloud from the queue,
 * place it at x = -16 at a random height above the floor, and set it moving. Clouds are
 * deactivated and queued again through AddInActiveObjectToPool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BGManager : MonoSingleton<BGManager>
{
    public GameObject cloudPrefab;
    public GameObject floor;
    public Queue<GameObject> cloudPool = new Queue<GameObject>();

    private Vector2 floorPos;
    private int initialSize = 20;
    private Vector2 bornPos;
    private float cloudProbability = 0.5f;

    private int cloudNum = 8;

    
    // Start is called before the first frame update
    void Start()
    {
        GenerateCloudPool();
        InvokeRepeating("GenerateCloud", 5f, 3f);
    }

    // Update is called once per frame
    void Update()
    {
        // Cached every frame so that spawned clouds are placed relative to the floor's current
        // height.
        floorPos = floor.transform.position;
    }

    /// <summary>
    /// 生成对象池
    /// </summary>
    private void GenerateCloudPool()
    {
        for (int i = 0; i < initialSize; i++)
        {
            GameObject go = Instantiate(cloudPrefab, transform);
            go.SetActive(false);
            // Pooled clouds start named by index; SetCloudName renames each one when it spawns.
            go.name = i.ToString();
            cloudPool.Enqueue(go);
        }
    }

    private void GenerateCloud()
    {
        // This local hides the field; the check below compares it against this.cloudProbability
        // (0.5), so about half of the calls spawn a cloud.
        float cloudProbability = Random.Range(0f, 1f);
        float cloud_HeightFromFloor = Random.Range(30f, 40f);
        float cloud_randNum = Random.Range(0f, cloudNum);
        float randomSpeed = Random.Range(0.05f, 2f);
                
        // No cloud is launched while all pooled clouds are out; each comes back through
        // AddInActiveObjectToPool.
        if (cloudProbability < this.cloudProbability && cloudPool.Count > 0)
        {
            // Dequeue on an empty queue throws, which the Count check above rules out.
            GameObject go = GetInactiveObject(BGType.Cloud);
            //1.随机Cloud属性
            SetCloudName(go, (int)Mathf.Floor(cloud_randNum));
            //1.设置位置
            bornPos = new Vector2(-16, floorPos.y + cloud_HeightFromFloor);
            go.transform.position = bornPos;
            go.SetActive(true);

            go.GetComponent<Cloud>().RandSpeed = randomSpeed;
            go.GetComponent<Cloud>().IsMoving = true;
        }        
    }

    /// <summary>
    /// 根据随机数设置云朵属性
    /// </summary>
    private void SetCloudName(GameObject go, int randNumber)
    {
        // randNumber is the floor of a float in [0, 8]; the rare value 8 falls to default and
        // keeps the name the cloud already had.
        switch (randNumber)
        {
            case 0: go.name = "0"; break;
            case 1: go.name = "1"; break;
            case 2: go.name = "2"; break;
            case 3: go.name = "3"; break;
            case 4: go.name = "4"; break;
            case 5: go.name = "5"; break;
            case 6: go.name = "6"; break;
            case 7: go.name = "7"; break;
            default:  break;
        }          
    }

    /// <summary>
    /// 从对象池取出未激活的Cloud
    /// </summary>
    public GameObject GetInactiveObject(BGType type)
    {
        switch (type)
        {
            case BGType.Cloud: return cloudPool.Dequeue();
            default: break; 
        }
        // Any type other than Cloud yields null.
        return null;
    }

    /// <summary>
    /// 将停用的Cloud重新放回对象池
    /// </summary>
    public void AddInActiveObjectToPool(GameObject go, BGType type)
    {
        // Deactivated before it is queued, so clouds in the pool stay inactive until GenerateCloud
        // activates them again.
        go.SetActive(false);
        switch (type)
        {
            case BGType.Cloud: cloudPool.Enqueue(go); break;
            default: break;
        }
    }


}
