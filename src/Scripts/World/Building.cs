/*
 * Tags a world object with its building type and toggles its drop-off zone highlight, which lives
 * on a child SpriteColorAnimator.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class Building : MonoBehaviour
{
    // Script Specific Fields
    public enum BuildingType
    {
        /// <summary>
        /// Null sits at index 0, so Customer's Random.Range(1, 7) never picks it as a destination.
        /// </summary>
        Null,
        Barber,
        Cafe,
        DrugStore,
        Gym,
        Mall,
        RepairShop,
    }

    // Public Properties
    public BuildingType BuildingTypeName { get => _buildingTypeName; private set => _buildingTypeName = value; }

    // Unity References
    [SerializeField]
    private BuildingType _buildingTypeName;

    [SerializeField]
    private SpriteColorAnimator _dropOffZoneSpriteColorAnimator;

    // Unity Methods
    private void Awake()
    {
        // Awake replaces any serialized reference with the first SpriteColorAnimator found on this
        // object or its children, then hides it so each building starts with its zone off.
        _dropOffZoneSpriteColorAnimator = GetComponentInChildren<SpriteColorAnimator>();
        _dropOffZoneSpriteColorAnimator.gameObject.SetActive(false);
    }

    // Public Methods
    public void ActivateDropOffZone()
    {
        // The zone is shown before its animation starts, and in DeactivateDropOffZone the
        // animation is stopped before the zone is hidden.
        _dropOffZoneSpriteColorAnimator.gameObject.SetActive(true);
        _dropOffZoneSpriteColorAnimator.StartAnimation();
    }

    // Public Methods
    public void DeactivateDropOffZone()
    {
        _dropOffZoneSpriteColorAnimator.StopAnimation();
        _dropOffZoneSpriteColorAnimator.gameObject.SetActive(false);
    }
}
