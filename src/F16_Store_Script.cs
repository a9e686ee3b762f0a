using UnityEngine;

[System.Serializable]
public class F16_Store_Script : MonoBehaviour{

    /*Set the helicopter F-16 to visible if this is the helicopter the user selected*/
    void Awake() {

        // The object name must exactly match the selected helicopter string. It is deactivated in
        // Awake, before its other scripts start.
        if(AppLevelData.PlayerHelicopter != this.gameObject.name)
            this.gameObject.SetActive(false);    
    }
}
