/*
 * Runs the garbage pickup sequence for one truck, plus the civilian walk that unlocks each pickup,
 * then hands control back to GamePlayManager. The steps are chained through Invoke by method name:
 * pickUpGarbage, then dropGarbage 7 s later, then startFade 7 s after that, then returnToGame 1.3
 * s into the fade. Renaming any of these breaks the chain without an error. returnToGame then
 * picks the next prompt or the level end from GameConstants.activeLevel and the shared objective
 * flags.
 */
using UnityEngine;

public class GarbageTruck : MonoBehaviour
{
    public GamePlayManager gpm;
    public GameObject civilian;
    public GameObject trashCan;
    public GameObject hooks;
    public GameObject truckBody;
    public GameObject garbage;
    public GameObject nextDestination;
    // Use this for initialization
    void Start()
    {

    }

    public void returnToGame()
    {
        // Turns the truck collider and car physics back on and returns the view to the car camera
        // and main canvas.
        gpm.truckModel.gameObject.GetComponent<BoxCollider>().enabled = true;
        gpm.player.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        gpm.garbageScene.SetActive(false);
        gpm.player.SetActive(true);
        gpm.mainCam.SetActive(true);
        gpm.mainCanvas.SetActive(true);
        gpm.player.GetComponent<Rigidbody>().isKinematic = false;

        if (GameConstants.activeLevel == 1)
        {
            gpm.dialogScript.showObjBox("Now Go to Junk Yard and dump the garbage !");
            
        }

        if (GameConstants.activeLevel == 5)
        {
            Invoke("Complete", 1);
        }

        // Level 3 needs two pickups. The first return sets levelEnd and asks for another location;
        // the second sees levelEnd and completes after 1 s. GamePlayManager.Start clears levelEnd
        // for each scene.
        if (GameConstants.activeLevel == 3)
        {
            if (GameConstants.levelEnd)
            {
                Invoke("Complete", 1);
            }
            else
            {
                gpm.dialogScript.showObjBox("Now collect garbage from one other location !");
                GameConstants.levelEnd = true;
                
            }
        }

        if (GameConstants.activeLevel == 6)
        {
            gpm.garbageScene2.SetActive(false);
            // On levels 6 to 8 the prompt appears only once a second civilian walk has set
            // secondObjectiveCleared.
            if (GameConstants.secondObjectiveCleared)
            {
                gpm.dialogScript.showObjBox("Now Go to Junk Yard and dump the garbage !");
            }
        }

        if (GameConstants.activeLevel == 7)
        {
            gpm.garbageScene2.SetActive(false);
            if (GameConstants.secondObjectiveCleared){
                gpm.dialogScript.showObjBox("Now collect garbage from one other location!");
            }
        }

        if (GameConstants.activeLevel == 8)
        {
            gpm.garbageScene2.SetActive(false);
            if (GameConstants.secondObjectiveCleared)
            {
                gpm.dialogScript.showObjBox("Now collect garbage from one other location and dump the garbage");
            }
        }

        gpm.traffic.SetActive(true);

    }

    public void startFade()
    {
       
        gpm.fadeIn(1.5f);
        Invoke("returnToGame", 1.3f);
    }

    public void pickUpGarbage()
    {
        // Parenting the can to the hooks makes it follow the lifting animation. Both pickup
        // buttons are hidden so a second press cannot start the sequence again.
        trashCan.transform.parent = hooks.transform;
        GetComponent<Animator>().SetBool("isPick", true);
        Invoke("dropGarbage", 7);
        gpm.pickGarbageBtn.SetActive(false);
        gpm.pickGarbageBtn2.SetActive(false);
    }

    public void dropGarbage()
    {
        
        GetComponent<Animator>().SetBool("isDrop", true);
        Invoke("startFade", 7);
    }

    public void CivilianReturn()
    {
        civilian.GetComponent<Animator>().SetBool("isIdle", true);
        civilian.GetComponent<Animator>().SetBool("isWalking", true);
        civilian.GetComponent<MyWayPoint>().reverse = true;
        Invoke("CivilianReturn2", 0.5f);
    }

    public void CivilianReturn2()
    {
        civilian.GetComponent<MyWayPoint>().go = true;
        Invoke("CivilianReturn3", 4.5f);
    }

    public void CivilianReturn3()
    {
        // The first finished walk sets firstObjectiveCleared and shows pickGarbageBtn. Any later
        // walk sets secondObjectiveCleared and shows pickGarbageBtn2.
        if (GameConstants.firstObjectiveCleared)
        {
            civilian.SetActive(false);
            gpm.pickGarbageBtn2.SetActive(true);
            GameConstants.secondObjectiveCleared = true;
        }
        else
        {
            civilian.SetActive(false);
            gpm.pickGarbageBtn.SetActive(true);
            GameConstants.firstObjectiveCleared = true;
        }

        
    }

    /// <summary>
    /// Reached through Invoke by name from returnToGame on levels 3 and 5.
    /// </summary>
    public void Complete()
    {

        gpm.LevelComplete();
        
    }

    public void Fail()
    {


        gpm.GameOver();

    }


}
