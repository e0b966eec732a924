/*
 * A traffic car that drives from one of four entry points to the matching end point, turns 180
 * degrees, and drives back to the entry. The route is chosen at random in Awake or set explicitly
 * through SetupDrivingRoute. It moves only while the Game UI is active. While the car is leaving,
 * touching a collider tagged EnemyRigidbodyTrigger turns its own box collider into a trigger, and
 * leaving that collider turns it back to solid.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyDriver : MonoBehaviour
{
    // Script Specific Fields
    public enum DrivingRouteType
    {
        InOutBottom,
        InOutTop,
        InOutLeft,
        InOutRight,
    }

    private UIController _uiController;

    /// <summary>
    /// Both lists are indexed by the DrivingRouteType value, so each needs at least four entries in
    /// enum order.
    /// </summary>
    [SerializeField]
    private List<Transform> _entryPointsPositionList = new List<Transform>();

    [SerializeField]
    private List<Transform> _endPointsPositionList = new List<Transform>();
    
    private Vector3 _entryPoint;
    private Vector3 _endPoint;

    [SerializeField]
    private float _drivingSpeed = 10f;

    private DrivingRouteType _drivingRouteType;

    private Transform _enemyDriverTransform;

    private bool _isLeaving;

    // Unity Methods
    private void Awake()
    {
        _enemyDriverTransform = GetComponent<Transform>();

        SetupEnemyDriver();
    }

    // Use this for initialization
    private void Start()
    {
        _uiController = FindObjectOfType<UIController>();
    }

    // Update is called once per frame
    private void Update()
    {
        if (_uiController.ActiveUI != UIController.UIType.Game)
        {
            return;
        }

        if (_isLeaving)
        {
            // MoveTowards never overshoots its target, so the car lands exactly on the end point
            // and the equality check below can succeed.
            _enemyDriverTransform.position = Vector3.MoveTowards(_enemyDriverTransform.position, _entryPoint, Time.deltaTime * _drivingSpeed);
        }

        else
        {
            _enemyDriverTransform.position = Vector3.MoveTowards(_enemyDriverTransform.position, _endPoint, Time.deltaTime * _drivingSpeed);
        }

        // Once the end point is reached, the car turns and heads back. Nothing here resets it
        // after it reaches the entry point, so it stays there until set up again.
        if (_enemyDriverTransform.position == _endPoint)
        {
            _isLeaving = true;
            _enemyDriverTransform.Rotate(new Vector3(0, 0, 180));
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("EnemyRigidbodyTrigger"))
        {
            BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();

            // While arriving, a solid collider is left unchanged. Only a leaving car becomes a
            // trigger.
            if (!boxCollider.isTrigger && !_isLeaving)
            {
                return;
            }

            if (!boxCollider.isTrigger)
            {
                boxCollider.isTrigger = true;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("EnemyRigidbodyTrigger"))
        {
            BoxCollider2D boxCollider = GetComponent<BoxCollider2D>();

            // The collider goes back to solid only while leaving, which undoes the change made on
            // entry.
            if (!_isLeaving)
            {
                return;
            }

            if (boxCollider.isTrigger)
            {
                boxCollider.isTrigger = false;
            }
        }
    }

    // Public Methods
    public void SetupEnemyDriver()
    {
        // Random.Range(0, 4) yields 0 to 3, one of the four routes.
        _drivingRouteType = (DrivingRouteType)Random.Range(0, 4);
        _entryPoint = _entryPointsPositionList[(int)_drivingRouteType].position;
        _endPoint = _endPointsPositionList[(int)_drivingRouteType].position;
        _enemyDriverTransform.position = _entryPoint;

        Vector3 direction = _endPoint - _entryPoint;
        // Atan2 gives the heading angle from the +x axis, and subtracting 90 lines up the
        // transform's up axis with it. For example, a heading of (0, 1) gives 0 degrees and a
        // heading of (1, 0) gives -90.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90;
        // Rotate adds to the current rotation, so the result depends on the car's prior
        // orientation. SetupDrivingRoute instead assigns the rotation outright.
        _enemyDriverTransform.Rotate(angle * _enemyDriverTransform.forward);

        _isLeaving = false;
    }

    public void SetupDrivingRoute(DrivingRouteType route)
    {
        _entryPoint = _entryPointsPositionList[(int)route].position;
        _endPoint = _endPointsPositionList[(int)route].position;
        _enemyDriverTransform.position = _entryPoint;
        // The rotation is assigned absolutely from the same Atan2 minus 90 angle, so any earlier
        // turns, such as the 180-degree reversal, do not carry over.
        _enemyDriverTransform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(_endPoint.y - _entryPoint.y, _endPoint.x - _entryPoint.x) * Mathf.Rad2Deg - 90);
        _isLeaving = false;
    }
}
