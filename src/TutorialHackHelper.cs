using UnityEngine;

public class TutorialHackHelper : MonoBehaviour {

    public static TutorialHackHelper instance;

    public RectTransform weaponsTab;
    public RectTransform cycle;

    private Vector2 _position;

    // Used to turn off updates when we are NOT in NEESOn() otherwise we raise an exception
    // since we are accessing some empty instances
    public bool doUpdate = true;

    void Awake() {
        instance = this;
        Debug.Log("TutorialHack awaken");
    }

    /// <summary>
    /// Reapplies the stored position every frame while doUpdate is true, overriding any other
    /// change to the cycle's position.
    /// </summary>
    void Update() {
        if (doUpdate) {
            cycle.localPosition = _position;
        }
    }

    /// <summary>
    /// Each call moves the left edge a further 200 units, so repeated calls add up.
    /// </summary>
    public void ShiftWeaponsTab() {
        weaponsTab.offsetMin = new Vector2(weaponsTab.offsetMin.x + 200.0f, weaponsTab.offsetMin.y);
    }

    public void ChangeCycleState(Vector2 position, Vector3 scale) {
        cycle.localScale = scale;
        _position = position;
        Debug.Log("cycle position set");
    }
}
