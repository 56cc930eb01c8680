/*
 * Runs a level's parking sequence: it waits for the managers and the player car, builds the
 * ordered list of parking spots, and shows only the current one. Each frame it tests whether the
 * car sits on that spot, checking position and heading, and with a trailer also the trailer's
 * angle. A successful park pauses the timer and freezes the car. It then runs a two-step camera
 * tween whose iTween callbacks swap cargo between car and spot with smoke effects, or it simply
 * waits two seconds. Finally it advances the index and raises either the parking-complete or the
 * level-complete event.
 */
using UnityEngine;
using System.Collections;

public class CheckParking : MonoBehaviour 
{
    /// <summary>
    /// Raised once, when the last spot is done, with the number of spots completed.
    /// </summary>
    public delegate void LevelComplete (int currentParking);
    public event LevelComplete onLevelComplete; 

    /// <summary>
    /// Raised after each spot except the last, with the number of spots completed so far.
    /// </summary>
    public delegate void ParkingComplete (int currentParking);
    public event ParkingComplete onParkingComplete; 

    /// <summary>
    /// Ordered spots; the index in this array is the order in which the player must park.
    /// </summary>
    internal GameObject[] parkingPosition;
    private CarManager carManager;
    private GameObject player;
    private float distance;
    internal int nrOfParkings;
    internal int currentNrParking;
    private GameObject cargoPoint;
    private ITweenAnimation tween;
    private Vector3 previousPositionWatchPoint;
    /// <summary>
    /// Set once a park is accepted so the per-frame check stops re-triggering while the animations
    /// run; cleared in UpdateParking.
    /// </summary>
    private bool parkingComplete;
    private GameObject pufAnimation;
    private UpgradesPrefabManager upgradesPrefabManager;
    private ParkingCargo parkingCargo;
    private bool isParked;

    private GameStatus gameStatus;

    /// <summary>
    /// Whether the current car upgrade shows cargo; without it, the on-car smoke keeps the prefab's
    /// own placement.
    /// </summary>
    private bool showAnimationOnCarCargo;
    /// <summary>
    /// True when the current spot is a pickup, false when it is a delivery.
    /// </summary>
    private bool pickUpCargo;

    private bool carHasCargo;

    public void TriggerLevelCompleteEvent (int currentParking)
    {
        if (onLevelComplete != null)
        {
            onLevelComplete (currentParking);
        }
    }

    private void TriggerParkingComplete (int currentParking)
    {
        if (onParkingComplete != null)
        {
            onParkingComplete (currentParking);
        }
    }

    /// <summary>
    /// The coroutine is started by name, so the method name must stay in step with this string.
    /// </summary>
    void Start ()
    {
        currentNrParking = 0; 
        
        StartCoroutine ("InitializareParcare");          
    }

    /// <summary>
    /// Each loop polls once per frame until its dependency exists, so these steps finish in order
    /// and may span several frames.
    /// </summary>
    IEnumerator InitializareParcare ()
    {
        tween = Singleton<GameManager>.Instance.GetTweenAnimationManager ();
        while (tween == null)
        {
            tween = Singleton<GameManager>.Instance.GetTweenAnimationManager ();
            yield return null;
        }

        player = Singleton<LevelManager>.Instance.playerGo;
        while (player == null)
        {
            player = Singleton<LevelManager>.Instance.playerGo;
            yield return null;
        }
        
        carManager = player.GetComponent<CarManager> ();
        while (carManager == null)
        {
            carManager = player.GetComponent<CarManager> ();
            yield return null;
        }
        gameStatus = Singleton<GameManager>.Instance.GetGameStatus ();

        while (gameStatus == null)
        {
            gameStatus = Singleton<GameManager>.Instance.GetGameStatus ();
            yield return null;
        }

        // The parking points on the car are awaited before any spot lookup.
        while (carManager.parkingPoints == null)
        {
            yield return null;
        }       

        // Normal levels use every child of the parking root, found by the name pattern Parking_0,
        // Parking_1 and so on.
        if(!Singleton<LevelManager>.Instance.isSpecialLevel)
        {
            nrOfParkings = Singleton<LevelManager>.Instance.getParking.transform.childCount;
            parkingPosition = new GameObject[nrOfParkings];

            for(int i = 0 ; i < nrOfParkings ; i++)
            {
                parkingPosition[i] = GameObject.Find ("Parking_" + i).gameObject;
            }
        }
        else
        {
            int nrOfTotalParkings = Singleton<LevelManager>.Instance.getParking.transform.childCount;
            Debug.Log("nrOfTotalParkings"+nrOfTotalParkings);

            // Random.Range with ints excludes the maximum, so with 6 spots the first pick is 0 to
            // 2 and the second is 3 to 5; they can never be equal.
            int parkingOne = Random.Range(0,nrOfTotalParkings/2);
            int parkingRwo = Random.Range(nrOfTotalParkings/2,nrOfTotalParkings);

            // Every spot other than the two picks is destroyed; Destroy takes effect at the end of
            // the frame, so the later Find calls still see only the kept objects.
            for(int i = 0 ; i < nrOfTotalParkings ; i++)
            {
                int parkingNumber;

                int.TryParse(GameObject.Find ("Parking_" + i).gameObject.name.Split('_')[1], out parkingNumber);

                if(parkingNumber != parkingOne && parkingNumber != parkingRwo)
                {
                    Destroy(GameObject.Find("Parking_"+parkingNumber));
                }
            }

            nrOfParkings = 2;
            parkingPosition = new GameObject[2];

            Debug.Log("parkingPosition" + parkingPosition.Length);
            parkingPosition[0] = GameObject.Find ("Parking_" + parkingOne).gameObject;
            parkingPosition[1] = GameObject.Find ("Parking_" + parkingRwo).gameObject;

            // Renaming the two picks keeps the Parking_index naming in line with their new
            // positions in the array.
            parkingPosition[0].name = "Parking_0";
            parkingPosition[1].name = "Parking_1";
        }

        Singleton<LevelManager>.Instance.ParkingsEnabled();

        // A car without its own UpgradesPrefabManager is treated as a truck, and the trailer's
        // manager holds the cargo.
        if(player.GetComponent<UpgradesPrefabManager>())
        {
            upgradesPrefabManager =  player.GetComponent<UpgradesPrefabManager>();
        }
        else
        {
            upgradesPrefabManager = Singleton<LevelManager>.Instance.trailerPlayer.GetComponent<UpgradesPrefabManager>();
        }


        // Both steps read upgradesPrefabManager, so it must be set first.
        SetActiveParkings();

        SetInitialCargoOnCar();
    }

    /// <summary>
    /// nrOfParkings stays 0 until the coroutine finishes, so nothing is checked and the array is
    /// not touched before then.
    /// </summary>
    void Update ()
    {
        if(currentNrParking < nrOfParkings)
        {
            if(parkingPosition[currentNrParking] != null)
                CheckIfParked ();
        }
    }

    /// <summary>
    /// Hides every spot but the current one and loads that spot's cargo settings; a spot without a
    /// ParkingCargo component clears carHasCargo.
    /// </summary>
    private void SetActiveParkings ()
    {
        if (currentNrParking < nrOfParkings)
        {
            for (int a = 0; a < nrOfParkings; a++)
            {
                if (a != currentNrParking && parkingPosition[a] != null)
                {   
                    parkingPosition[a].SetActive (false);
                }
                
                if (a == currentNrParking && parkingPosition[a] != null)
                {   
                    parkingPosition[a].SetActive (true);
                    parkingCargo = parkingPosition[a].GetComponent<ParkingCargo>();

                    if(parkingCargo)
                    {
                        carHasCargo = true;
                        pickUpCargo = parkingCargo.pickUpCargo;

                        showAnimationOnCarCargo = upgradesPrefabManager.HasCargoOnCurrentUpgrade();

                        // On a pickup, the cargo is shown on the spot so there is something to
                        // collect.
                        if(pickUpCargo)
                        {
                            EnableCargoOnParking();
                        }
                    }
                    else
                    {
                        carHasCargo = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// For a delivery the car starts loaded with the spot's cargo; for a pickup it starts empty.
    /// </summary>
    private void SetInitialCargoOnCar ()
    {  
        if(carHasCargo)
        {
            if(pickUpCargo)
            {   
                upgradesPrefabManager.DisableAllCargos();
            }
            else
            {
                upgradesPrefabManager.DisableAllCargos();
                upgradesPrefabManager.EnableCargoOnCar(parkingCargo.GetCargoName());
            }
        }
    }

    private void EnableCargoOnParking ()
    {  
        parkingCargo.EnableObjects();
    }

    private void DisableCargoOnParking ()
    {  
        parkingCargo.DisableObjects();
    }

    private void DisableCargoOnCar ()
    {   
        upgradesPrefabManager.DisableAllCargos();
    }

    private void EnableCargoOnCar ()
    {   
        upgradesPrefabManager.DisableAllCargos();
        upgradesPrefabManager.EnableCargoOnCar(parkingCargo.GetCargoName());
    }

    /// <summary>
    /// Compares only the XZ plane. The car must be within 0.4 units of the spot, and its yaw within
    /// 7 degrees of the spot's yaw plus 90. For example, a spot at 0 degrees and a car at 95 gives
    /// a difference of 5, which passes.
    /// </summary>
    private void CheckIfParked ()
    {
        bool parked = true;

        if(player.GetComponent<UpgradesPrefabManager>())
        {
            if (Vector2.Distance (new Vector2 (parkingPosition[currentNrParking].transform.position.x, parkingPosition[currentNrParking].transform.position.z), new Vector2 (player.transform.position.x, player.transform.position.z)) > 0.4f || Mathf.Abs (Mathf.DeltaAngle (parkingPosition[currentNrParking].transform.eulerAngles.y + 90, player.transform.eulerAngles.y)) > 7.0f)
            {
                parked = false;
            }
        }
        else
        {
            // With a trailer, the cab and trailer must also be within 20 degrees of each other
            // before the spot test is run at all.
            if(Mathf.Abs (Mathf.DeltaAngle (player.transform.eulerAngles.y, Singleton<LevelManager>.Instance.trailerPlayer.transform.eulerAngles.y)) < 20.0f)
            {
                if (Vector2.Distance (new Vector2 (parkingPosition[currentNrParking].transform.position.x, parkingPosition[currentNrParking].transform.position.z), new Vector2 (player.transform.position.x, player.transform.position.z)) > 0.4f || Mathf.Abs (Mathf.DeltaAngle (parkingPosition[currentNrParking].transform.eulerAngles.y + 90, player.transform.eulerAngles.y)) > 7.0f)
                {
                    parked = false;
                }
            }
            else
            {
                parked = false;
            }
        }

        if (parked)
        {
            if (!parkingComplete)
            {
                if(carHasCargo)
                {
                    // On a delivery, the cargo leaves the car at once with a smoke puff; it
                    // reappears on the spot in FirstAnimationFinished.
                    if(!pickUpCargo)
                    {
                        DisableCargoOnCar ();

                        PufAnimaton (true);
                    }

                    ParkingCorect (true);                   
                    
                    parkingPosition[currentNrParking].transform.FindChild("Sign").renderer.material.SetColor("_MultColor",new Color(0.0f,1.0f,0.0f,1.0f));
                }
                else
                {
                    // Without cargo there is no camera animation; ParkingCorect schedules
                    // UpdateParking after a delay instead.
                    ParkingCorect (false);
                }
            }
        }
    }

    /// <summary>
    /// The smoke prefab is chosen by the current car. It takes the X and Z position and the X and Z
    /// rotation of the first cargo item on the car or on the spot, and keeps its own Y values.
    /// </summary>
    private void PufAnimaton (bool _onCarAnimation)
    {
        pufAnimation = Instantiate(Resources.Load("Particles/Smoke_Car_" + Singleton<LevelManager>.Instance.currentCar)) as GameObject;

        if(_onCarAnimation)
        {
            if(showAnimationOnCarCargo)
            {
                pufAnimation.transform.position = new Vector3(upgradesPrefabManager.cargoItmes[0].transform.position.x,
                                                          pufAnimation.transform.position.y,
                                                                  upgradesPrefabManager.cargoItmes[0].transform.position.z);

                pufAnimation.transform.eulerAngles = new Vector3(upgradesPrefabManager.cargoItmes[0].transform.eulerAngles.x,
                                                            pufAnimation.transform.eulerAngles.y, 
                                                            upgradesPrefabManager.cargoItmes[0].transform.eulerAngles.z); 
            }
        }
        else
        {
            pufAnimation.transform.position = new Vector3(parkingCargo.cargo[0].transform.position.x,
                                                          pufAnimation.transform.position.y,
                                                         parkingCargo.cargo[0].transform.position.z);
              
            pufAnimation.transform.eulerAngles = new Vector3(parkingCargo.cargo[0].transform.eulerAngles.x,
                                                            pufAnimation.transform.eulerAngles.y, 
                                                            parkingCargo.cargo[0].transform.eulerAngles.z); 
        }        
    }

    /// <summary>
    /// Tweens the camera's forward watch point over one second; iTween then calls the named method
    /// on this object, which chains the animation steps.
    /// </summary>
    private void MoveCamera (float xPos, float yPos, float zPos, string _onCompleteMethod)
    {

        tween.MakeTween (MoveTween.MoveTo, Singleton<LevelManager>.Instance.inGameCameraManager.watchPointForward.gameObject, xPos, yPos, zPos, 1f, iTween.EaseType.linear, false, _onCompleteMethod, this.gameObject, 0f, string.Empty);
    }

    /// <summary>
    /// Runs when the camera reaches the spot's cargo. A pickup removes the cargo from the spot, a
    /// delivery shows it there, and then the camera returns to its saved position.
    /// </summary>
    private void FirstAnimationFinished ()
    {  
        if(carHasCargo)
        {
            if(pickUpCargo)
            {
                DisableCargoOnParking ();
            }
            else
            {
                EnableCargoOnParking ();
            }
        }

     PufAnimaton (false);
        
     MoveCamera (previousPositionWatchPoint.x, previousPositionWatchPoint.y, previousPositionWatchPoint.z, "SecondAnimationFishied");
    }

    /// <summary>
    /// Runs when the camera is back. A pickup now shows the cargo on the car with smoke; then the
    /// next spot is set up.
    /// </summary>
    private void SecondAnimationFishied ()
    {
        if(carHasCargo)
        {
            if(pickUpCargo)
            {
                EnableCargoOnCar ();

                PufAnimaton (true);
            }
            else
            {
                DisableCargoOnCar ();
            }  
        }

        UpdateParking ();
    }

    /// <summary>
    /// Stops the timer and makes the player's rigidbody kinematic, so the car cannot move during
    /// the sequence.
    /// </summary>
    private void ParkingCorect (bool _makeAnimation)
    {
        Singleton<LevelManager>.Instance.timeManager.PauseTimer();

        Debug.Log("ParkingCorect");
        parkingPosition[currentNrParking].transform.FindChild("Sign").renderer.material.SetColor("_MultColor",new Color(0.0f,1.0f,0.0f,1.0f));

        Singleton<LevelManager>.Instance.playerGo.rigidbody.isKinematic = true;

        parkingComplete = true;

        if(_makeAnimation)
        {
            if(carHasCargo)
                {
                MoveCamera (parkingCargo.cargo[0].transform.position.x, parkingCargo.cargo[0].transform.position.y, parkingCargo.cargo[0].transform.position.z, "FirstAnimationFinished");

                // Saves the watch point's position when the tween starts, so
                // FirstAnimationFinished can send the camera back to it.
                previousPositionWatchPoint = new Vector3(Singleton<LevelManager>.Instance.inGameCameraManager.watchPointForward.position.x,
                                                         Singleton<LevelManager>.Instance.inGameCameraManager.watchPointForward.position.y,
                                                                    Singleton<LevelManager>.Instance.inGameCameraManager.watchPointForward.position.z);
            }
        }
        else
        {
            // Invoke is called by name, so the method name must stay in step with this string.
            Invoke("UpdateParking", 2);
        }
    }

    /// <summary>
    /// Example with 3 spots: the first park makes the count 1, fires ParkingComplete(1), destroys
    /// spot 0 and shows spot 1. The third park makes it 3 and fires LevelComplete(3) instead.
    /// </summary>
    private void UpdateParking ()
    {
        parkingComplete = false;

        currentNrParking++;

        // Clears the level manager's animation flag, whichever branch follows.
        Singleton<LevelManager>.Instance.parkingAnimationState = false;
                    
        if (currentNrParking == nrOfParkings)
        {
            TriggerLevelCompleteEvent (currentNrParking);
        }
        else
        {  
            TriggerParkingComplete (currentNrParking);
            
            Destroy (parkingPosition[currentNrParking - 1]);

            SetActiveParkings ();
        }
    }
}
