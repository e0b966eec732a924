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

    private List<Vector3> _destinationBuildingPositionVector3List = new List<Vector3>();

    private List<Vector3> _usedSpawnPositionVector3List = new List<Vector3>();

    [SerializeField]
    private int _maxAmountOfCustomers = 5;

    [SerializeField]
    private Transform _customerContainerTransform;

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
            Transform tempBuildingTransform = _destinationBuildingList[i].transform;

            for (int j = 0; j < tempBuildingTransform.childCount; j++)
            {
                if (tempBuildingTransform.GetChild(j).gameObject.tag == "DropOff")
                {
                    _destinationBuildingPositionVector3List.Add(tempBuildingTransform.GetChild(j).gameObject.transform.position);
                }
            }
        }
    }

    public void StartGame()
    {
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
        StopGameAISpawner();

        _numberOfCustomersSpawned = 0;
        _usedSpawnPositionVector3List.Clear();

        PoolController.Instance.ReturnAllPooledObjects();
    }

    public void SetupDestinations()
    {
        for (int i = 0; i < _destinationBuildingList.Count; i++)
        {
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

        Vector3 tempCustomerSpawnPosition = _customerSpawnPointTransformList[Random.Range(0, _customerSpawnPointTransformList.Count)].position;
        int tempUsedIndex = _usedSpawnPositionVector3List.IndexOf(tempCustomerSpawnPosition);
        while (tempUsedIndex != -1)
        {
            tempCustomerSpawnPosition = _customerSpawnPointTransformList[Random.Range(0, _customerSpawnPointTransformList.Count)].position;
            tempUsedIndex = _usedSpawnPositionVector3List.IndexOf(tempCustomerSpawnPosition);
        }

        int tempDestinationIndex = Random.Range(0, _destinationBuildingList.Count);
        Vector3 tempDestinationPosition = _destinationBuildingPositionVector3List[tempDestinationIndex];
        while (Vector2.Distance(tempCustomerSpawnPosition, tempDestinationPosition) < 10)
        {
            tempDestinationIndex = Random.Range(0, _destinationBuildingList.Count);
            tempDestinationPosition = _destinationBuildingPositionVector3List[tempDestinationIndex];
        }

        Customer tempCustomer = spawnedCustomer.GetComponent<Customer>();
        tempCustomer.SetupCustomer(tempCustomerSpawnPosition, _destinationBuildingList[tempDestinationIndex].BuildingTypeName);

        _numberOfCustomersSpawned += 1;

        _usedSpawnPositionVector3List.Add(tempCustomerSpawnPosition);
    }

    public void RemoveCustomerFromMap(Customer customer)
    {
        int tempUsedIndex = _usedSpawnPositionVector3List.IndexOf(customer.transform.position);
        if (tempUsedIndex < 0)
        {
            return;
        }

        _numberOfCustomersSpawned -= 1;
        _usedSpawnPositionVector3List.RemoveAt(tempUsedIndex);
    }

    private IEnumerator GameAISpawner()
    {
        yield return new WaitForSeconds(0);

        float tempNextSpawnDuration = 3.0f;
        float tempNextSpawnDurationDelay = 0.0f;

        while (_repeat)
        {
            if (_numberOfCustomersSpawned < _maxAmountOfCustomers)
            {
                SpawnCustomer();
            }

            yield return new WaitForSeconds(tempNextSpawnDuration + tempNextSpawnDurationDelay);
        }

        StopGameAISpawner();
    }
}
