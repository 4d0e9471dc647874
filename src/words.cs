/*
 * Reloads the managerVars asset from Resources whenever this component is enabled.
 */
using UnityEngine;

public class words : MonoBehaviour {
    public managerVars vars;
    public string rooms;

    private void OnEnable() {
        vars = Resources.Load<managerVars>("managerVarsContainer");
    }
}
