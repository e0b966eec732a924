/*
 * Runs the world for a round. It collects each destination building's drop-off position, resets
 * pools, player and drop-off zones when a game starts or continues, and spawns customers on a
 * fixed timer. SpawnCustomer picks a spawn point not in use and a destination at least 10 units
 * away, then records the point and raises a live-customer count. RemoveCustomerFromMap undoes
 * both, and the spawner coroutine only spawns while that count is under _maxAmountOfCustomers.
 */
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using static Building;

[DisallowMultipleComponent]
public class WorldController : MonoBehaviour
{
    [SerializeField]
    private List<Transform> _customerSpawnPointTransformList;

    [SerializeField]
    private List<Building> _destinationBuildingList;

    /// <summary>
    /// Filled in Start from children tagged DropOff. Entry i matches building i only if each
    /// building has exactly one such child, which BuildingPosition and SpawnCustomer both rely on.
    /// </summary>
    private List<Vector3> _destinationBuildingPositionVector3List = new List<Vector3>();

    /// <summary>
    /// Spawn points held by current customers, so two customers are not placed on the same point.
    /// </summary>
    private List<Vector3> _usedSpawnPositionVector3List = new List<Vector3>();

    [SerializeField]
    private int _maxAmountOfCustomers = 5;

    [SerializeField]
    private Transform _customerContainerTransform;

    /// <summary>
    /// Customers counted as on the map; the spawner compares this against _maxAmountOfCustomers.
    /// </summary>
    private int _numberOfCustomersSpawned;

    private UIController _uiController;

    private PlayerController _playerController;

    private bool _gameAISpawning = false;

    private Coroutine _gameAISpawnerCoroutine = null;

    private bool _repeat = true;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
    }

    private void Start()
    {
        _playerController = FindObjectOfType<PlayerController>();

        for (int i = 0; i < _destinationBuildingList.Count; i++)
        {
            Transform buildingTransform = _destinationBuildingList[i].transform;

            for (int j = 0; j < buildingTransform.childCount; j++)
            {
                if (buildingTransform.GetChild(j).gameObject.tag == "DropOff")
                {
                    _destinationBuildingPositionVector3List.Add(buildingTransform.GetChild(j).gameObject.transform.position);
                }
            }
        }
    }

    public void StartGame()
    {
        // Unlike GameContinue, a new game also resets saved data and score, and starts the
        // spawner.
        SaveGameController.Instance.SaveGameData.NewGameReset();

        GameController.Instance.SetScore(0, 0);
        PoolController.Instance.ReturnAllPooledObjects();
        _playerController.SetupPlayer();
        SetupDestinations();

        _numberOfCustomersSpawned = 0;
        _usedSpawnPositionVector3List.Clear();
        StartGameAISpawner();
    }

    public void GameContinue()
    {
        PoolController.Instance.ReturnAllPooledObjects();
        _playerController.PlayerContinue();
        SetupDestinations();

        _numberOfCustomersSpawned = 0;
        _usedSpawnPositionVector3List.Clear();
    }

    public void ClearGame()
    {
        // Stopped first so the coroutine cannot spawn another customer after the pool is emptied.
        StopGameAISpawner();

        _numberOfCustomersSpawned = 0;
        _usedSpawnPositionVector3List.Clear();

        PoolController.Instance.ReturnAllPooledObjects();
    }

    public void SetupDestinations()
    {
        for (int i = 0; i < _destinationBuildingList.Count; i++)
        {
            // Every drop-off zone starts switched off; ActivateBuildingDropOff turns one on by
            // type.
            _destinationBuildingList[i].DeactivateDropOffZone();
        }
    }

    [DisableInEditorMode]
    [Button("Start Game AI Spawner", ButtonSizes.Small)]
    public void StartGameAISpawner()
    {
        if (_gameAISpawning)
        {
            return;
        }

        _gameAISpawnerCoroutine = StartCoroutine(GameAISpawner());
        _gameAISpawning = true;
    }

    [DisableInEditorMode]
    [Button("Stop Game AI Spawner", ButtonSizes.Small)]
    public void StopGameAISpawner()
    {
        if (_gameAISpawnerCoroutine == null)
        {
            return;
        }

        StopCoroutine(_gameAISpawnerCoroutine);
        _gameAISpawning = false;
    }

    public Vector3 BuildingPosition(BuildingType buildingType)
    {
        for (int i = 0; i < _destinationBuildingList.Count; i++)
        {
            if (_destinationBuildingList[i].BuildingTypeName == buildingType)
            {
                return _destinationBuildingPositionVector3List[i];
            }
        }

        // Vector3.zero is returned when no building has that type.
        return Vector3.zero;
    }

    public void ActivateBuildingDropOff(BuildingType buildingType)
    {
        for (int i = 0; i < _destinationBuildingList.Count; i++)
        {
            if (_destinationBuildingList[i].BuildingTypeName == buildingType)
            {
                _destinationBuildingList[i].ActivateDropOffZone();
            }
        }
    }

    public void DeactivateBuildingDropOff(BuildingType buildingType)
    {
        for (int i = 0; i < _destinationBuildingList.Count; i++)
        {
            if (_destinationBuildingList[i].BuildingTypeName == buildingType)
            {
                _destinationBuildingList[i].DeactivateDropOffZone();
            }
        }
    }

    public void SpawnCustomer()
    {
        GameObject spawnedCustomer = PoolController.Instance.GetPooledObject(PoolController.PoolType.Customer);
        if (spawnedCustomer == null)
        {
            return;
        }

        spawnedCustomer.SetActive(true);
        spawnedCustomer.transform.SetParent(_customerContainerTransform);

        // Random.Range with ints excludes the upper bound, so any index from 0 to Count - 1 can be
        // drawn.
        Vector3 customerSpawnPosition = _customerSpawnPointTransformList[Random.Range(0, _customerSpawnPointTransformList.Count)].position;
        int usedIndex = _usedSpawnPositionVector3List.IndexOf(customerSpawnPosition);
        // Redraws until it finds a point not in use; the loop only ends if fewer points are in use
        // than exist.
        while (usedIndex != -1)
        {
            customerSpawnPosition = _customerSpawnPointTransformList[Random.Range(0, _customerSpawnPointTransformList.Count)].position;
            usedIndex = _usedSpawnPositionVector3List.IndexOf(customerSpawnPosition);
        }

        int destinationIndex = Random.Range(0, _destinationBuildingList.Count);
        Vector3 destinationPosition = _destinationBuildingPositionVector3List[destinationIndex];
        // Distance is measured in x and y only. Example: spawn (0, 0, 0) and drop-off (6, 8, 0)
        // are 10 apart and accepted; (3, 4, 0) is 5 apart and redrawn.
        while (Vector2.Distance(customerSpawnPosition, destinationPosition) < 10)
        {
            destinationIndex = Random.Range(0, _destinationBuildingList.Count);
            destinationPosition = _destinationBuildingPositionVector3List[destinationIndex];
        }

        Customer customer = spawnedCustomer.GetComponent<Customer>();
        customer.SetupCustomer(customerSpawnPosition, _destinationBuildingList[destinationIndex].BuildingTypeName);

        _numberOfCustomersSpawned += 1;

        _usedSpawnPositionVector3List.Add(customerSpawnPosition);
    }

    public void RemoveCustomerFromMap(Customer customer)
    {
        // IndexOf uses exact Vector3 equality, so a match needs the customer's current position to
        // equal a recorded spawn point exactly; otherwise neither the count nor the list changes.
        int usedIndex = _usedSpawnPositionVector3List.IndexOf(customer.transform.position);
        if (usedIndex < 0)
        {
            return;
        }

        _numberOfCustomersSpawned -= 1;
        _usedSpawnPositionVector3List.RemoveAt(usedIndex);
    }

    private IEnumerator GameAISpawner()
    {
        // Waits one frame before the first spawn.
        yield return new WaitForSeconds(0);

        // With these values, a spawn is attempted every 3 seconds and skipped while the count is
        // at the cap.
        float nextSpawnDuration = 3.0f;
        float nextSpawnDurationDelay = 0.0f;

        while (_repeat)
        {
            if (_numberOfCustomersSpawned < _maxAmountOfCustomers)
            {
                SpawnCustomer();
            }

            yield return new WaitForSeconds(nextSpawnDuration + nextSpawnDurationDelay);
        }

        StopGameAISpawner();
    }
}
