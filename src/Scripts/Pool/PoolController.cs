/*
 * Keeps pre-made inactive objects for each PoolType under per-type container children of one
 * persistent singleton. An object is available while it is a child of its container; callers take
 * one with GetPooledObject, then must activate it and reparent it elsewhere. ReturnPooledObject or
 * ReturnAllPooledObjects puts it back. DisplayText uses the Text pool to show a label at a world
 * position on the UI canvas.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using Sirenix.OdinInspector;

[DisallowMultipleComponent]
public class PoolController : SerializedMonoBehaviour
{
    public enum PoolType { Text, Coin, Customer }
    /// <summary>
    /// Set by the first instance to wake; later instances destroy their own GameObject.
    /// </summary>
    public static PoolController Instance;

    [SerializeField] private RectTransform _uiCanvasRectTransform;

    /// <summary>
    /// Filled in the inspector; a dictionary field can be serialized here because this class
    /// derives from Odin's SerializedMonoBehaviour.
    /// </summary>
    [SerializeField] private Dictionary<PoolType, PoolData> _poolDictionary;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != Instance)
        {
            // Returns before building pools, so a duplicate never instantiates objects.
            Destroy(this.gameObject);

            return;
        }

        for (int i = 0; i < _poolDictionary.Count; i++)
        {
            var currentPool = _poolDictionary.ElementAt(i);
            var poolType = currentPool.Key;

            // Each pool type gets its own child container, for example "Coin Container".
            GameObject containerGameObject = new GameObject();
            containerGameObject.name = poolType + " Container";
            Transform containerTransform = containerGameObject.transform;

            containerTransform.SetParent(this.transform);
            containerTransform.SetAsLastSibling();

            PoolData poolData = _poolDictionary[poolType];
            poolData.ContainerTransform = containerTransform;

            for (int j = 0; j < poolData.Amount; j++)
            {
                // With Amount 30 for Coin, this creates "Pool Coin (0)" to "Pool Coin (29)", all
                // inactive.
                var pooledObject = Instantiate(poolData.GameObjectPrefab);
                pooledObject.name = "Pool " + poolType + " (" + j + ")";
                pooledObject.transform.SetParent(poolData.ContainerTransform);
                pooledObject.SetActive(false);
                poolData.PooledGameObjectList.Add(pooledObject);
            }
        }
    }

    void Start()
    {
        
    }

    public GameObject GetPooledObject(PoolType poolType)
    {
        // A type missing from the dictionary makes the indexer throw KeyNotFoundException.
        var poolData = _poolDictionary[poolType];

        if (poolData.ContainerTransform.childCount > 0)
        {
            // The object stays in the container and inactive; the caller must move it out, or the
            // next call returns it again.
            return poolData.ContainerTransform.GetChild(0).gameObject;
        }
        else if (poolData.CanGrow)
        {
            // Grown objects are recorded in the list but start without the container as parent;
            // ReturnPooledObject later files them under it.
            var returnedObject = Instantiate(poolData.GameObjectPrefab);
            returnedObject.SetActive(false);
            poolData.PooledGameObjectList.Add(returnedObject);

            return returnedObject;
        }

        // Null means the pool is empty and may not grow; every caller shown checks for it.
        return null;
    }

    public void ReturnPooledObject( PoolType poolType, GameObject pooledObject)
    {
        var poolData = _poolDictionary[poolType];

        // Putting the object back under the container is what makes it available again.
        pooledObject.transform.SetParent(poolData.ContainerTransform);
        pooledObject.SetActive(false);
    }

    public void DisplayText(string textContent, int textSize, Color textColor, Transform parentTransform, Vector2 targetPosition , UITextMiscAnimateAndPool.AnimationType animationType)
    {
        var pooledObject = GetPooledObject(PoolType.Text);
        if (pooledObject == null)
        {
            // When the pool is empty, no text is shown and nothing is reported.
            return;
        }

        var rectTransform = pooledObject.GetComponent<RectTransform>();
        // Scale, alpha and colour are reset because the object may come back from an earlier
        // animation in any state.
        rectTransform.localScale = Vector3.one;
        var textMeshProUGUI = pooledObject.GetComponent<TextMeshProUGUI>();
        textMeshProUGUI.text = textContent;
        textMeshProUGUI.fontSize = textSize;
        textMeshProUGUI.alpha = 1;
        textMeshProUGUI.color = textColor;
        pooledObject.SetActive(true);

        rectTransform.SetParent(parentTransform);
        var viewportPosition = Camera.main.WorldToViewportPoint(targetPosition);

        // Turns a viewport point (0–1) into an offset from the canvas centre: on a 1080×1920
        // canvas, viewport (0.25, 0.75) gives (-270, 480), and (0.5, 0.5) gives (0, 0).
        Vector2 anchoredPosition = new Vector2(viewportPosition.x * _uiCanvasRectTransform.sizeDelta.x - _uiCanvasRectTransform.sizeDelta.x * 0.5f,
                                               viewportPosition.y * _uiCanvasRectTransform.sizeDelta.y - _uiCanvasRectTransform.sizeDelta.y * 0.5f);
        rectTransform.anchoredPosition = anchoredPosition;

        var pooledObjectAnimator = pooledObject.GetComponent<UITextMiscAnimateAndPool>();
        pooledObjectAnimator.StartAnimationAndPool(animationType);
    }

    public void ReturnAllPooledObjects(PoolType poolType)
    {
        var poolData = _poolDictionary[poolType];

        for(int i = 0; i < poolData.PooledGameObjectList.Count; i++)
        {
            // Only active objects are returned; inactive ones are left where they are.
            if (poolData.PooledGameObjectList[i].activeInHierarchy)
            {
                // Text objects have their animation stopped first, so it does not keep running on
                // an object that is back in the pool.
                if (poolType == PoolType.Text)
                {
                    var textMiscAnimate = poolData.PooledGameObjectList[i].GetComponent<UITextMiscAnimateAndPool>();
                    textMiscAnimate.StopAnimation();
                }

                ReturnPooledObject(poolType, poolData.PooledGameObjectList[i]);
            }
        }
    }

    /// <summary>
    /// Shown as an inspector button by Odin; returns every pool type in turn.
    /// </summary>
    [Button("Return All Pooled Objects")]
    public void ReturnAllPooledObjects()
    {
        for (int i = 0; i < _poolDictionary.Count; i++)
        {
            var currentPool = _poolDictionary.ElementAt(i);
            var poolType = currentPool.Key;

            ReturnAllPooledObjects(poolType);
        }
    }
}


[System.Serializable]
public class PoolData 
{
    public GameObject GameObjectPrefab;
    public int Amount;
    /// <summary>
    /// Assigned in Awake when the container is built; read-only in the inspector.
    /// </summary>
    [ReadOnly] public Transform ContainerTransform;
    public bool CanGrow = true;
    /// <summary>
    /// Lists every object this pool created, including ones handed out, so they can be found and
    /// returned later.
    /// </summary>
    [ReadOnly] public List<GameObject> PooledGameObjectList = new List<GameObject>();
}
