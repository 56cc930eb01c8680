/*
 * Tracks damage, crashes and fail or win conditions for the player's vehicle and announces them
 * through its events. Start gathers scene objects, plus per-car damage values from GameStatus and
 * LevelManager. Update then checks the remaining damage, the angle between truck and trailer, and,
 * on convoy levels, the distance to the bot being followed. Collisions lower totalDamageRemains by
 * an amount based on CarController.currentSpeed, and the next CheckCollisions call turns an empty
 * pool into a level failure. isDead stops the damage and angle checks from failing the level
 * twice.
 */
using UnityEngine;


public class CarManager : MonoBehaviour 
{

    public delegate void LevelFailed();
    public delegate void GameComplete();    
    public delegate void ApplyDamage(float damage);
    public delegate void ApplyDamageConvoi(float nrOfCrashes);
    public delegate void ApplyHit();
    public delegate void ApplyIceCollision();  
    public event LevelFailed onLevelFailed;
    public event GameComplete onGameComplete;   
    public event ApplyDamage onApplyDamage;
    public event ApplyDamageConvoi onApplyDamageConvoi;
    public event ApplyHit onApplyHit;
    public event ApplyIceCollision onApplyIceCollision;

    //GameObject
    private bool hitColliders;
    /// <summary>
    /// Set in Start to the objects tagged CheckParking.
    /// </summary>
    internal GameObject[] parkingPoints;
    private int hitCar;

    private GameObject player;
    private GameObject trailerPlayer;
    private Transform wheels;
    private Transform wheelsTruck;
    private bool truckHasTrailer;
    internal GameObject[] points = new GameObject[2];
    /// <summary>
    /// Start fills index 0 with the front-right wheel and index 1 with a back-right wheel: the
    /// truck's own, or the trailer's when the truck has a trailer.
    /// </summary>
    internal GameObject[] marginsCar = new GameObject[2];
    internal GameObject watchPoint;
    private bool isDead;
    /// <summary>
    /// Convoy bounds: the level fails when the car is farther than this from the followed bot, or
    /// closer than distanceMinimAllowed.
    /// </summary>
    internal float distanceAllowed = 25;
    private float distanceMinimAllowed = 4.5f;
    //float
    internal float currentDamage;
    /// <summary>
    /// Damage the car can still take; it starts at the per-car value from GameStatus.
    /// </summary>
    internal float totalDamageRemains;
    internal int totalDamage;

    //Instance
    private GameStatus gameStatus;
    private CarController carController;
    private GameObject safe;

    //Script

    BotPosition botToFollow;
    //int
    internal int crashes;
    internal float distance;

    //bool
    bool vibrateOn;
    private ISound soundManager;



    /// <summary>
    /// Each Trigger method invokes its event only when a handler is subscribed, since invoking a
    /// null event would throw.
    /// </summary>
    void TriggerApplyDamageEvent(float damage){
        if(onApplyDamage != null){
            onApplyDamage(damage);
        }
    }

    void TriggerApplyDamageConvoiEvent(float nrOfCrashes)
    {
        if (onApplyDamageConvoi != null)
        {
            onApplyDamageConvoi(nrOfCrashes);
        }
    }

    public void TriggerApplyHitEvent(){
        if(onApplyHit != null){
            onApplyHit();
        }
    }
    void TriggerApplyIceCollisionEvent()
    {
        if (onApplyIceCollision != null)
        {
            onApplyIceCollision();
        }
    }

    public void TriggerGameCompleteEvent()
    {
        if(onGameComplete != null){
            onGameComplete();
        }
    }

    public void TriggerLevelFailedEvent(){
        if(onLevelFailed != null){
            onLevelFailed();
        }
    }

    /// <summary>
    /// Needs the GameManager and LevelManager singletons to exist, plus a child named Wheels that
    /// holds Wheel_FR and Wheel_BR.
    /// </summary>
    void Start()
    {
        watchPoint = GameObject.Find("WatchPoint");

        isDead = false;
        gameStatus = Singleton<GameManager>.Instance.GetGameStatus();
        soundManager = Singleton<GameManager>.Instance.GetSoundManager();
        wheels = transform.FindChild("Wheels");
        points = GameObject.FindGameObjectsWithTag("CheckParking");

        safe = GameObject.Find("Safe");

        // The Safe object is removed on all levels except convoy levels; only convoy levels look
        // up the bot to follow.
        if (!Singleton<LevelManager>.Instance.isConvoiLevel)
        {
            Destroy(safe);
        }
        else
        {
            botToFollow = GameObject.Find("BotPositions").transform.FindChild("BotPosition").GetComponent<BotPosition>();
        }
        hitCar = gameStatus.GetTotalHitCars();
        parkingPoints = points;
        if (!Singleton<LevelManager>.Instance.truckHasTrailer)
        {
            marginsCar[0] = wheels.FindChild("Wheel_FR").gameObject;
            marginsCar[1] = wheels.FindChild("Wheel_BR").gameObject;
        }
        else
        {
            marginsCar[0] = wheels.FindChild("Wheel_FR").gameObject;
            marginsCar[1] = GameObject.Find("WheelBR_Trailler").gameObject;
        }        

        player = Singleton<LevelManager>.Instance.playerGo;
        trailerPlayer = Singleton<LevelManager>.Instance.trailerPlayer;
        truckHasTrailer = Singleton<LevelManager>.Instance.truckHasTrailer;
        totalDamageRemains = gameStatus.GetCarDamage(Singleton<LevelManager>.Instance.currentCar);
        totalDamage = gameStatus.GetTotalCarDamage(Singleton<LevelManager>.Instance.currentCar);

        vibrateOn = gameStatus.GetVibrateStatus();
        carController = gameObject.GetComponent<CarController>();
        Debug.Log("carController " + carController);       
    }

    /// <summary>
    /// The damage check runs first, so a pool emptied by a collision fails the level on the next
    /// frame.
    /// </summary>
    void Update()
    {
        CheckCollisions();
        CheckAngle();
        if (Singleton<LevelManager>.Instance.isConvoiLevel)
        {
            CheckPosition();
        }
    }
    /// <summary>
    /// Measures distance in the horizontal XZ plane only, so height differences are ignored.
    /// Failure fires only after the level has started, and with no isDead guard it fires again on
    /// each frame the distance stays out of range.
    /// </summary>
    private void CheckPosition()
    {              
            if (botToFollow.bot != null)
            {
                Vector2 positionCar = new Vector2(gameObject.transform.position.x, gameObject.transform.position.z);
                Vector2 positionBot = new Vector2(botToFollow.bot.transform.position.x, botToFollow.bot.transform.position.z);
                distance = Vector2.Distance(positionCar, positionBot);
                if (distance > distanceAllowed || distance < distanceMinimAllowed)
                {
                    if (Singleton<LevelManager>.Instance.startGame)
                    {
                        TriggerLevelFailedEvent();
                    }
                }
            }            
    }
    /// <summary>
    /// DeltaAngle gives the signed shortest difference, from -180 to 180. Truck 10 and trailer 350
    /// differ by 20 and pass; 10 and 190 differ by 180 and fail.
    /// </summary>
    private void CheckAngle()
    {
        if (!isDead)
        {
            if (truckHasTrailer)
            {                
                if (Mathf.Abs(Mathf.DeltaAngle(player.transform.eulerAngles.y, trailerPlayer.transform.eulerAngles.y)) > 90)
                {
                    {
                        TriggerLevelFailedEvent();
                        isDead = true;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Publishes the remaining damage on every frame until death. The first frame with no damage
    /// left clamps it to 0, fails the level once, and ends further reports.
    /// </summary>
    private void CheckCollisions()
    {
        if (!isDead)
        {
            if (totalDamageRemains <= 0)
            {
                totalDamageRemains = 0;
                TriggerLevelFailedEvent();
                print("I`m Dead");
                isDead = true;

            }

            TriggerApplyDamageEvent(totalDamageRemains);
        }       
    }
    void OnCollisionStay(Collision other)
    {
        }
    /// <summary>
    /// Reaching a trigger named Finish completes the level and passes on the crash count.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.name  == "Finish")
        {
            Singleton<LevelManager>.Instance.LevelComplete(crashes);
        }
    }
    /// <summary>
    /// On convoy levels, touching a bot fails the level at once and returns before any damage,
    /// crash or hit-count update.
    /// </summary>
    public void OnCollisionEnter(Collision other)
    {
        if (Singleton<LevelManager>.Instance.isConvoiLevel && other.gameObject.layer == LayerMask.NameToLayer("Bot"))
        {
            
            soundManager.AddFxSound(SoundNames.CarHit2);
            TriggerLevelFailedEvent();
            return;

        }
        // Heavy hits cost half the current speed. Example: speed 12 removes 6 points and adds one
        // crash.
        if (other.gameObject.layer == LayerMask.NameToLayer("DamageObjects") | other.gameObject.layer == LayerMask.NameToLayer("Bot"))
        {
            currentDamage = carController.currentSpeed / 2;
            soundManager.AddFxSound(SoundNames.CarHit2);
            TriggerApplyHitEvent();
            totalDamageRemains -= currentDamage;
            crashes++;
            TriggerApplyDamageConvoiEvent(crashes);
            if (vibrateOn == true)
            {
                Handheld.Vibrate();
            }            
        }
        // Light hits cost a tenth of the speed. Example: speed 12 removes 1.2.
        if (other.gameObject.layer == LayerMask.NameToLayer("DamageObjectsEasy"))
        {
            currentDamage = carController.currentSpeed / 10;

            TriggerApplyHitEvent();
            soundManager.AddFxSound(SoundNames.CarHit);
            totalDamageRemains -= currentDamage;
            
            crashes++;
            TriggerApplyDamageConvoiEvent(crashes);

            if (vibrateOn == true)
            {
                Handheld.Vibrate();
            }
        }
        // A bot hit also takes damage through the heavy-hit branch above, and it adds to both the
        // local and the stored hit-car counts.
        if (other.gameObject.layer == LayerMask.NameToLayer("Bot"))
        {
            hitCar++;
            gameStatus.SetTotalHitCars();
            if (hitCar == 10)
            {
                Debug.Log("Hit 10 cars");
            }
            if (hitCar == 20)
            {
                Debug.Log("Hit 20 cars");
            }
            if (hitCar == 30)
            {
                Debug.Log("Hit 30 cars");
            }
        }
    }
}
