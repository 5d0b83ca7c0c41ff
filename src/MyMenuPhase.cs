using UnityEngine;

// Sets the GM menu control to desired type
public class MyMenuPhase : MonoBehaviour {
    public MenuPhase myPhase;

    void Start(){
        GeneralManager.Instance.ChangeMenu(myPhase);
        // The banner manager is optional; with none in the scene only the menu change runs.
        if(MainosManager.Instance!=null){
            MainosManager.Instance.DestroyBanner();
        }
    }
}
