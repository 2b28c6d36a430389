/*
 * Sets up the scene for the current level by activating the layout for GameConstants.activeLevel
 * and placing the starting body. When testMode is on, Awake overrides the level from the
 * inspector. Unity runs every Awake before any Start in the scene, so the override is in place
 * before Start calls loadLevel. Levels 1 to 8 start with the robot body, the main canvas hidden
 * and the dialog shown. Levels 9 and 10 place the car, and any other value activates nothing.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// When true, Awake copies level into GameConstants.activeLevel, replacing the level the menus
    /// chose.
    /// </summary>
    public bool testMode;
    public GamePlayManager gpm;
    /// <summary>
    /// Indexed by activeLevel minus one, so it needs at least as many entries as the highest level
    /// played, up to 10.
    /// </summary>
    public GameObject[] levels;
    /// <summary>
    /// Levels 1 to 8 all use entry 0, while levels 9 and 10 use entries 8 and 9, so reaching them
    /// needs ten entries.
    /// </summary>
    public GameObject[] startingPoints;
    public GameObject level1EndScene;
    public GameObject level2EndScene;
    public GameObject level4EndScene;
    public GameObject level4EndScene1;
    public GameObject level6EndScene;
    public GameObject level6EndScene1;
    public GameObject level7EndScene;
    public GameObject level8EndScene;
    public GameObject level8EndScene1;
    public GameObject level8EndScene2;
    /// <summary>
    /// Read only when testMode is on; a value outside 1 to 10 makes loadLevel do nothing.
    /// </summary>
    public int level = 1;
    // Use this for initialization
    void Awake()
    {
        // Running in Awake also puts the value in place before GamePlayManager.Start reads
        // activeLevel for its level 8 check.
        if (testMode)
        {
            GameConstants.activeLevel = level;
        }
    }
    // Use this for initialization
    void Start()
    {
        loadLevel();
    }


    /// <summary>
    /// Each branch compares activeLevel once. Nothing happens for 0, negative values or anything
    /// above 10, which leaves no layout active.
    /// </summary>
    public void loadLevel()
    {
        if (GameConstants.activeLevel == 1)
        {
            // For level 1, levels[0] is shown, the main canvas is hidden and the dialog object is
            // shown, and the robot with its camera and controls is placed at startingPoints[0].
            levels[0].SetActive(true);
            gpm.mainCanvas.SetActive(false);
            gpm.dialogScript.gameObject.SetActive(true);
            gpm.robot.SetActive(true);
            gpm.roboCam.SetActive(true);
            gpm.roboControls.SetActive(true);
            // false here means the robot is the shown body, the state toggleTransformer expects
            // before a later swap to the car.
            GameConstants.isRoboActive = false;
            gpm.robot.transform.position = startingPoints[0].gameObject.transform.position;
            gpm.robot.transform.rotation = startingPoints[0].gameObject.transform.rotation;
        }
        else if (GameConstants.activeLevel == 2)
        {
            // Levels 2 to 8 repeat the level 1 steps with layout index activeLevel minus one and
            // the same starting point: level 2 uses levels[1].
            levels[1].SetActive(true);
            gpm.mainCanvas.SetActive(false);
            gpm.dialogScript.gameObject.SetActive(true);
            gpm.robot.SetActive(true);
            gpm.roboCam.SetActive(true);
            gpm.roboControls.SetActive(true);
            GameConstants.isRoboActive = false;
            gpm.robot.transform.position = startingPoints[0].gameObject.transform.position;
            gpm.robot.transform.rotation = startingPoints[0].gameObject.transform.rotation;
        }
        else if (GameConstants.activeLevel == 3)
        {
            levels[2].SetActive(true);
            gpm.mainCanvas.SetActive(false);
            gpm.dialogScript.gameObject.SetActive(true);
            gpm.robot.SetActive(true);
            gpm.roboCam.SetActive(true);
            gpm.roboControls.SetActive(true);
            GameConstants.isRoboActive = false;
            gpm.robot.transform.position = startingPoints[0].gameObject.transform.position;
            gpm.robot.transform.rotation = startingPoints[0].gameObject.transform.rotation;
        }
        else if (GameConstants.activeLevel == 4)
        {
            levels[3].SetActive(true);
            gpm.mainCanvas.SetActive(false);
            gpm.dialogScript.gameObject.SetActive(true);
            gpm.robot.SetActive(true);
            gpm.roboCam.SetActive(true);
            gpm.roboControls.SetActive(true);
            GameConstants.isRoboActive = false;
            gpm.robot.transform.position = startingPoints[0].gameObject.transform.position;
            gpm.robot.transform.rotation = startingPoints[0].gameObject.transform.rotation;
        }
        else if (GameConstants.activeLevel == 5)
        {
            levels[4].SetActive(true);
            gpm.mainCanvas.SetActive(false);
            gpm.dialogScript.gameObject.SetActive(true);
            gpm.robot.SetActive(true);
            gpm.roboCam.SetActive(true);
            gpm.roboControls.SetActive(true);
            GameConstants.isRoboActive = false;
            gpm.robot.transform.position = startingPoints[0].gameObject.transform.position;
            gpm.robot.transform.rotation = startingPoints[0].gameObject.transform.rotation;
        }
        else if (GameConstants.activeLevel == 6)
        {
            levels[5].SetActive(true);
            gpm.mainCanvas.SetActive(false);
            gpm.dialogScript.gameObject.SetActive(true);
            gpm.robot.SetActive(true);
            gpm.roboCam.SetActive(true);
            gpm.roboControls.SetActive(true);
            GameConstants.isRoboActive = false;
            gpm.robot.transform.position = startingPoints[0].gameObject.transform.position;
            gpm.robot.transform.rotation = startingPoints[0].gameObject.transform.rotation;
        }
        else if (GameConstants.activeLevel == 7)
        {
            levels[6].SetActive(true);
            gpm.mainCanvas.SetActive(false);
            gpm.dialogScript.gameObject.SetActive(true);
            gpm.robot.SetActive(true);
            gpm.roboCam.SetActive(true);
            gpm.roboControls.SetActive(true);
            GameConstants.isRoboActive = false;
            gpm.robot.transform.position = startingPoints[0].gameObject.transform.position;
            gpm.robot.transform.rotation = startingPoints[0].gameObject.transform.rotation;

        }
        else if (GameConstants.activeLevel == 8)
        {
            // Level 8 also has its next button hidden by GamePlayManager.Start.
            levels[7].SetActive(true);
            gpm.mainCanvas.SetActive(false);
            gpm.dialogScript.gameObject.SetActive(true);
            gpm.robot.SetActive(true);
            gpm.roboCam.SetActive(true);
            gpm.roboControls.SetActive(true);
            GameConstants.isRoboActive = false;
            gpm.robot.transform.position = startingPoints[0].gameObject.transform.position;
            gpm.robot.transform.rotation = startingPoints[0].gameObject.transform.rotation;

        }
        else if (GameConstants.activeLevel == 9)
        {
            // Levels 9 and 10 skip the canvas, dialog and robot steps and move only the car body,
            // to startingPoints[8] and startingPoints[9].
            levels[8].SetActive(true);
            gpm.player.transform.position = startingPoints[8].gameObject.transform.position;
            gpm.player.transform.rotation = startingPoints[8].gameObject.transform.rotation;
        }
        else if (GameConstants.activeLevel == 10)
        {
            levels[9].SetActive(true);
            gpm.player.transform.position = startingPoints[9].gameObject.transform.position;
            gpm.player.transform.rotation = startingPoints[9].gameObject.transform.rotation;
        }
    }

    /// <summary>
    /// Has the same branches and steps as loadLevel, so for any activeLevel it produces the same
    /// scene setup.
    /// </summary>
    public void startGame()
    {
        if (GameConstants.activeLevel == 1)
        {
            levels[0].SetActive(true);
            gpm.mainCanvas.SetActive(false);
            gpm.dialogScript.gameObject.SetActive(true);
            gpm.robot.SetActive(true);
            gpm.roboCam.SetActive(true);
            gpm.roboControls.SetActive(true);
            GameConstants.isRoboActive = false;
            gpm.robot.transform.position = startingPoints[0].gameObject.transform.position;
            gpm.robot.transform.rotation = startingPoints[0].gameObject.transform.rotation;
        }
        else if (GameConstants.activeLevel == 2)
        {
            levels[1].SetActive(true);
            gpm.mainCanvas.SetActive(false);
            gpm.dialogScript.gameObject.SetActive(true);
            gpm.robot.SetActive(true);
            gpm.roboCam.SetActive(true);
            gpm.roboControls.SetActive(true);
            GameConstants.isRoboActive = false;
            gpm.robot.transform.position = startingPoints[0].gameObject.transform.position;
            gpm.robot.transform.rotation = startingPoints[0].gameObject.transform.rotation;
        }
        else if (GameConstants.activeLevel == 3)
        {
            // Level 3 activates levels[2]; GarbageTruck.returnToGame then requires two pickups
            // before this level completes.
            levels[2].SetActive(true);
            gpm.mainCanvas.SetActive(false);
            gpm.dialogScript.gameObject.SetActive(true);
            gpm.robot.SetActive(true);
            gpm.roboCam.SetActive(true);
            gpm.roboControls.SetActive(true);
            GameConstants.isRoboActive = false;
            gpm.robot.transform.position = startingPoints[0].gameObject.transform.position;
            gpm.robot.transform.rotation = startingPoints[0].gameObject.transform.rotation;
        }
        else if (GameConstants.activeLevel == 4)
        {
            levels[3].SetActive(true);
            gpm.mainCanvas.SetActive(false);
            gpm.dialogScript.gameObject.SetActive(true);
            gpm.robot.SetActive(true);
            gpm.roboCam.SetActive(true);
            gpm.roboControls.SetActive(true);
            GameConstants.isRoboActive = false;
            gpm.robot.transform.position = startingPoints[0].gameObject.transform.position;
            gpm.robot.transform.rotation = startingPoints[0].gameObject.transform.rotation;
        }
        else if (GameConstants.activeLevel == 5)
        {
            // On level 5, GarbageTruck.returnToGame completes the level one second after the first
            // return from the pickup scene.
            levels[4].SetActive(true);
            gpm.mainCanvas.SetActive(false);
            gpm.dialogScript.gameObject.SetActive(true);
            gpm.robot.SetActive(true);
            gpm.roboCam.SetActive(true);
            gpm.roboControls.SetActive(true);
            GameConstants.isRoboActive = false;
            gpm.robot.transform.position = startingPoints[0].gameObject.transform.position;
            gpm.robot.transform.rotation = startingPoints[0].gameObject.transform.rotation;
        }
        else if (GameConstants.activeLevel == 6)
        {
            // On levels 6, 7 and 8, each return from a pickup hides garbageScene2 through
            // GarbageTruck.returnToGame.
            levels[5].SetActive(true);
            gpm.mainCanvas.SetActive(false);
            gpm.dialogScript.gameObject.SetActive(true);
            gpm.robot.SetActive(true);
            gpm.roboCam.SetActive(true);
            gpm.roboControls.SetActive(true);
            GameConstants.isRoboActive = false;
            gpm.robot.transform.position = startingPoints[0].gameObject.transform.position;
            gpm.robot.transform.rotation = startingPoints[0].gameObject.transform.rotation;
        }
        else if (GameConstants.activeLevel == 7)
        {
            levels[6].SetActive(true);
            gpm.mainCanvas.SetActive(false);
            gpm.dialogScript.gameObject.SetActive(true);
            gpm.robot.SetActive(true);
            gpm.roboCam.SetActive(true);
            gpm.roboControls.SetActive(true);
            GameConstants.isRoboActive = false;
            gpm.robot.transform.position = startingPoints[0].gameObject.transform.position;
            gpm.robot.transform.rotation = startingPoints[0].gameObject.transform.rotation;
        }
        else if (GameConstants.activeLevel == 8)
        {
            levels[7].SetActive(true);
            gpm.mainCanvas.SetActive(false);
            gpm.dialogScript.gameObject.SetActive(true);
            gpm.robot.SetActive(true);
            gpm.roboCam.SetActive(true);
            gpm.roboControls.SetActive(true);
            GameConstants.isRoboActive = false;
            gpm.robot.transform.position = startingPoints[0].gameObject.transform.position;
            gpm.robot.transform.rotation = startingPoints[0].gameObject.transform.rotation;
        }
        else if (GameConstants.activeLevel == 9)
        {
            // Unlike levels 1 to 8, these branches use their own starting points, entries 8 and 9.
            levels[8].SetActive(true);
            gpm.player.transform.position = startingPoints[8].gameObject.transform.position;
            gpm.player.transform.rotation = startingPoints[8].gameObject.transform.rotation;
        }
        else if (GameConstants.activeLevel == 10)
        {
            levels[9].SetActive(true);
            gpm.player.transform.position = startingPoints[9].gameObject.transform.position;
            gpm.player.transform.rotation = startingPoints[9].gameObject.transform.rotation;
        }
    }

   
    /// <summary>
    /// Only starts a fade through GamePlayManager.fadeIn, which is fully dark at 1.5 s and clear
    /// again at about 2.8 s; no level state changes.
    /// </summary>
    public void startFade()
    {
        gpm.fadeIn(1.5f);
    }
}
