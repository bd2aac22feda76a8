/*
 * Runs a single free-kick game on one ball object and switches the menus, store, settings and a
 * timed mode around it. ResetAll and OneMinReset place the ball at a spot seeded by the level and
 * rebuild the kicker, the wall and the scene. Update feeds touches to HandleTouchInput, whose
 * state machine turns a drag-hold-release gesture into a kick direction and a spin. DelayKick then
 * sets KickNow so FixedUpdate applies the impulse once, and OnTriggerEnter's goal handling runs
 * WinDelay and then ReLoadTest to start the next attempt. UI panels are found by child index under
 * UI, and level, gold, owned items and game status are read from and written to
 * GameManager_st.Inst.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Needs a Rigidbody, a SphereCollider and a MeshRenderer on the same object, because Awake fetches
/// them with GetComponent and the rest of the code uses them without checks.
/// </summary>
public class Ball_st : MonoBehaviour
{
    public Example Admanager;
    public Transform UI;
    /// <summary>
    /// Follows the finger in world space while a locked shot is waiting for release, placed
    /// PathScale units in front of the camera.
    /// </summary>
    public TrailRenderer KickPath;
    public GameObject Fire;
    /// <summary>
    /// Level scene prefabs. Each reset destroys all three live instances before creating one, so at
    /// most one of them exists at a time.
    /// </summary>
    public GameObject Scene_std, Scene_ice, Scene_mo;
    private GameObject Std_inst, Ice_inst, Mo_inst;
    /// <summary>
    /// LockLarge is the shrinking ring shown while the finger holds still, LockSmall flashes for
    /// 0.5 s once the aim locks, and KickDirArrow is stretched along its local z to show kick
    /// strength.
    /// </summary>
    public Transform LockLarge, LockSmall, KickDirArrow;
    /// <summary>
    /// Driven only through the "Reset" and "GoKick" bools. The kicker's Transform is cached in
    /// JulyPos and its cloth renderer in ClothChange.
    /// </summary>
    public Animator JulyKickControl;
    Transform JulyPos;
    public GameObject ManWall;
    /// <summary>
    /// Parent for the wall instance. Each reset places it 40% of the way from the world origin
    /// toward the ball and turns it to face the origin.
    /// </summary>
    public Transform ManWallHold;
    GameObject ManWallINS;
    /// <summary>
    /// Standby waits for a held finger. Move is dragging. MoveToStop means the finger has slowed
    /// and the lock timer is running. Kick means the aim is locked and waits for release. Done
    /// ignores further input until the next reset.
    /// </summary>
    public enum State { Standby, Move, Kick, MoveToStop, Done }
    public State TouchState;
    /// <summary>
    /// Time.time at the moment the finger slowed below the speed threshold. MoveToStop measures the
    /// 0.2 s and 0.5 s lock delays from it.
    /// </summary>
    float StopTimer;
    public enum KickStatus { Start, Kick, Done}
    /// <summary>
    /// Start until a locked release, then Kick, which DelayKick sets for a single FixedUpdate, then
    /// Done. Because of this the impulse is applied once per reset.
    /// </summary>
    public KickStatus KickNow;
    /// <summary>
    /// Unit launch direction scaled by the drag length in screen fractions. FixedUpdate multiplies
    /// it by 120 and AmplifyForce.
    /// </summary>
    Vector3 FinalKickDir;
    /// <summary>
    /// Ground point under the finger on the last aim frame. At release it is the pivot for
    /// measuring the sideways sweep that becomes spin.
    /// </summary>
    Vector3 LastKickP;
    float FinalSpin;
    Rigidbody RB;
    private const float PathScale = 1.0f;
    /// <summary>
    /// Height of the horizontal plane that finger rays are cast onto, so aim points lie level with
    /// the ball's centre when it rests on the ground.
    /// </summary>
    const float ballRadius = 0.16499999f;
    /// <summary>
    /// Also used as the wait, in seconds, in DragBall.
    /// </summary>
    const float DefaultDrag = 0.1f;
    /// <summary>
    /// Makes the net braking in OnTriggerEnter happen once per shot. Cleared by the first net
    /// contact and set again on reset.
    /// </summary>
    bool FirstTimeHitNet;
    enum MobileState { NewTouch, OldTouch, NoTouch }
    /// <summary>
    /// Finger ID being followed. Reset sets it to -1, which matches no finger, so the next touch is
    /// reported as NewTouch.
    /// </summary>
    int TouchID;
    Touch curTouch, prevTouch;
    /// <summary>
    /// Ball's screen position, taken once after the camera is placed. Drag length is measured from
    /// it, so the camera must not move during aiming.
    /// </summary>
    Vector2 BallOnScreenPos;
    private void Awake()
    {
        // Caches components and sets the spawned-object references to null, so the null checks in
        // the reset code skip them on the first run.
        SC = GetComponent<SphereCollider>();
        RB = GetComponent<Rigidbody>();
        JulyPos = JulyKickControl.GetComponent<Transform>();
        Ice_inst = null;
        Std_inst = null;
        Mo_inst = null;
        ManWallINS = null;
        BallTrailINS = null;
        BallChange = GetComponent<MeshRenderer>();
        // Cloth renderer found by fixed path: child 1 of child 0 of the animator object. Equip and
        // the store preview swap its material.
        ClothChange = JulyKickControl.transform.GetChild(0).GetChild(1).GetComponent<SkinnedMeshRenderer>();
        bInOneMinMode = false;
        // LevelText must be found before Start calls ResetAll, which writes to it.
        LevelText = UI.GetChild(10).GetChild(0).GetComponent<Text>();
        LoadAllAd();
    }
    public void AddGold(){
        Admanager.ShowExpressRewardAd();
    }
    public void ShowAd(){
        Admanager.ShowExpressInterstitialAd();
    }
    public void LoadAllAd(){
        Admanager.LoadExpressRewardAd();
        Admanager.LoadExpressInterstitialAd();
    }
    /// <summary>
    /// On regaining focus, asks Admanager again for both ad kinds.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            Admanager.GetNewRewardAds();
            Admanager.LoadExpressInterstitialAd();
        }
    }
    /// <summary>
    /// ResetAll either sends the game to the home layout, when GameStatus is Home, or sets up the
    /// current level.
    /// </summary>
    void Start()
    {
        
        ResetAll();
    }
    #region one minutes
    /// <summary>
    /// ResetAll calls StopAllCoroutines, so the countdown has to start after it. Started before it,
    /// the countdown would be stopped at once.
    /// </summary>
    public void OneMin(){
        UI.GetChild(8).gameObject.SetActive(false);
        UI.GetChild(9).gameObject.SetActive(true);
        UI.GetChild(3).gameObject.SetActive(false);
        OneMinCurrentScore = 0;
        bInOneMinMode = true;
        UI.GetChild(1).gameObject.SetActive(false);
        UI.GetChild(5).gameObject.SetActive(false);
        UI.GetChild(4).gameObject.SetActive(false);
        GameManager_st.Inst.GameStatus = Status.inGame;
        ResetAll();
        StartCoroutine(OneMinHelper());
    }
    /// <summary>
    /// Counts from 90 down to 0 inclusive, so there are 91 one-second ticks, about 91 s, before
    /// DoneOneMin runs. Each tick writes the remaining seconds to panel 9's Text.
    /// </summary>
    public IEnumerator OneMinHelper(){
        
        for(int i=90;i>=0;--i){
        UI.GetChild(9).GetComponent<Text>().text = i.ToString();
        yield return new WaitForSeconds(1.0f);
        }
        DoneOneMin();
        yield return null;
    }
    void DoneOneMin() // call when end time
    {
        // Stops any shot still in progress, so a ball still in flight scores no more, and blocks
        // further input until the player leaves the result panel.
        StopAllCoroutines();
        WinGameOnce = false;
        TouchState = State.Done;
        UI.GetChild(0).gameObject.SetActive(false);
        UI.GetChild(9).GetChild(0).gameObject.SetActive(true);
        // Replaced only on a strictly higher score. A tie keeps the stored best.
        if(OneMinCurrentScore > GameManager_st.Inst.Setting.HighestOneMinScore){
            GameManager_st.Inst.Setting.HighestOneMinScore = OneMinCurrentScore;
        }
        UI.GetChild(9).GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = OneMinCurrentScore.ToString();
        UI.GetChild(9).GetChild(0).GetChild(0).GetChild(1).GetComponent<Text>().text = GameManager_st.Inst.Setting.HighestOneMinScore.ToString();
        ShowAd();
    }
    /// <summary>
    /// Closes the timed-mode panels and hands over to GoToMain, which returns to the home layout.
    /// </summary>
    public void OneMinGoToMain() // close the reward display 
    {
        UI.GetChild(9).GetChild(0).gameObject.SetActive(false);
        bInOneMinMode = false;
        UI.GetChild(9).gameObject.SetActive(false);
        UI.GetChild(3).gameObject.SetActive(true);
        TouchState = State.Standby;
        GoToMain();
    }
    /// <summary>
    /// Stops only the four named coroutines, so OneMinHelper keeps counting down between shots.
    /// StopCoroutine with a string affects only coroutines started by name, which is how these four
    /// are started.
    /// </summary>
    public void OneMinReset(){
        StopCoroutine("DeleteLock");
        StopCoroutine("WinDelay");
        StopCoroutine("DelayKick");
        StopCoroutine("DragBall");
        UI.GetChild(11).gameObject.SetActive(false);
        // From here the level setup follows the same steps as ResetAll, without its Home check.
        Equip();
        if(BallTrailINS != null){
            Destroy(BallTrailINS);
        }
        Fire.SetActive(false);
        Camera.main.fieldOfView = 70.0f;
        UI.GetChild(0).gameObject.SetActive(false);
        UI.GetChild(2).gameObject.SetActive(true);
        UI.GetChild(2).GetChild(0).GetComponent<Text>().text = GameManager_st.Inst.Gold.ToString();
        LevelText.text = GameManager_st.Inst.Level.ToString();
        UI.GetChild(8).gameObject.SetActive(false);
        // Seeded by level, so the ball spot repeats every time the same level is replayed.
        Random.InitState(38293 + GameManager_st.Inst.Level);
        transform.position = new Vector3(Random.Range(-20.001f, 20), 0.465f, Random.Range(-35.001f, -11));
        TouchState = State.Standby;
        Camera.main.transform.position = new Vector3(transform.position.x, 0, transform.position.z).normalized * 5.0f + 2.2f * Vector3.up + transform.position;
        Camera.main.transform.LookAt(Vector3.down * (-0.375f * transform.position.z - 4.125f));
        JulyPos.position = new Vector3(transform.position.x, 0, transform.position.z);
        JulyPos.LookAt(Vector3.zero);
        JulyPos.Rotate(0, 30, 0);
        BallOnScreenPos = Camera.main.WorldToScreenPoint(transform.position);
        KickNow = KickStatus.Start;
        TouchID = -1;
        prevTouch = new Touch();
        curTouch = new Touch();
        RB.velocity = Vector3.zero;
        RB.angularVelocity = Vector3.zero;
        RB.drag = DefaultDrag;
        FirstTimeHitNet = true;
        JulyKickControl.SetBool("Reset", true);
        JulyKickControl.SetBool("GoKick", false);
        WinGame = false;
        WinGameOnce = true;
        if (ManWallINS != null) Destroy(ManWallINS);
        // The wall sits 40% of the way from the origin toward the ball.
        ManWallHold.position = new Vector3(transform.position.x * 0.4f, 0, transform.position.z * 0.4f);
        ManWallHold.LookAt(Vector3.zero);
        ManWallINS = Instantiate(ManWall, ManWallHold);
        // The three-way level test is the same as in ResetAll.
        if(GameManager_st.Inst.Level % 3 == 0){
        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
        RenderSettings.ambientLight = new Color(0.35f, 0.36f, 0.43f);
        Camera.main.backgroundColor = new Color(0.14f,0.15f,0.27f);
        Camera.main.clearFlags = CameraClearFlags.Color;
        if(Std_inst != null) Destroy(Std_inst);
        if(Ice_inst != null) Destroy(Ice_inst);
        if(Mo_inst != null) Destroy(Mo_inst);
        Ice_inst = Instantiate(Scene_ice);}
        else if(GameManager_st.Inst.Level % 5 == 0){
        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
        RenderSettings.ambientLight = new Color(0.35f,0.35f,0.35f);
        Camera.main.backgroundColor = new Color(0,0,0);
        Camera.main.clearFlags = CameraClearFlags.Color;
        if(Std_inst != null) Destroy(Std_inst);
        if(Ice_inst != null) Destroy(Ice_inst);
        if(Mo_inst != null) Destroy(Mo_inst);
        Mo_inst = Instantiate(Scene_mo);}
        else{
        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
        RenderSettings.ambientLight = new Color(0.6f,0.6f,0.6f);
        Camera.main.clearFlags = CameraClearFlags.Skybox;
        if(Std_inst != null) Destroy(Std_inst);
        if(Ice_inst != null) Destroy(Ice_inst);
        if(Mo_inst != null) Destroy(Mo_inst);
        Std_inst = Instantiate(Scene_std);
        Transform clothPieces = Std_inst.transform.GetChild(3).GetChild(1);
        for(int i=0;i<4;++i){
            clothPieces.GetChild(i).GetComponent<Cloth>().sphereColliders = new ClothSphereColliderPair[]{ new ClothSphereColliderPair(SC) };
        }
        }
        // Panel 11 is shown only for levels 1 to 3 and hidden again at the start of each reset.
        if(GameManager_st.Inst.Level <= 3) UI.GetChild(11).gameObject.SetActive(true);
    }
    #endregion
    #region store
    /// <summary>
    /// Hides the home panels, shows the gold panel and store panel 7, opens the clothing tab, and
    /// moves the camera to a fixed close-up with a narrow 18.2° field of view.
    /// </summary>
    public void StoreButton()
    {
        UI.GetChild(5).gameObject.SetActive(false);
        UI.GetChild(1).gameObject.SetActive(false);
        UI.GetChild(4).gameObject.SetActive(false);
        UI.GetChild(7).gameObject.SetActive(true);
        UI.GetChild(2).gameObject.SetActive(true);
        UI.GetChild(2).GetChild(0).GetComponent<Text>().text = GameManager_st.Inst.Gold.ToString();
        UI.GetChild(8).gameObject.SetActive(false);
        GameManager_st.Inst.GameStatus = Status.Store;
        StoreSelectButton(0);// 0 cloth 1 ball 2 others
        Camera.main.transform.position = new Vector3(-9.398f,0.362f,-33.431f);
        Camera.main.transform.eulerAngles = new Vector3(3.674f,19.03f,0);
        Camera.main.fieldOfView = 18.2f;
    }
    /// <summary>
    /// Equip puts back the saved items, because browsing in UpdateBOX previews unowned choices on
    /// the ball, the kicker and AmplifyForce.
    /// </summary>
    public void StoreClose()
    {
        UI.GetChild(5).gameObject.SetActive(true);
        UI.GetChild(1).gameObject.SetActive(true);
        UI.GetChild(4).gameObject.SetActive(true);
        UI.GetChild(7).gameObject.SetActive(false);
        GameManager_st.Inst.GameStatus = Status.Home;
        Equip();
    }
    public List<Material> ClothList;
    public List<Material> BallList;
    public List<float> OtherList;
    public List<Sprite> ClothIcon;
    public List<Sprite> BallIcon;
    public List<Sprite> OtherIcon;
    public List<int> ClothPrice;
    public List<int> BallPrice;
    public List<int> OtherPrice;
    List<int> Price;
    MeshRenderer BallChange;
    SkinnedMeshRenderer ClothChange;
    float AmplifyForce;
    /// <summary>
    /// Indexes each item list by the saved selection, and AmplifyForce from OtherList scales both
    /// the aim arrow and the kick impulse. Each saved index must lie within its list.
    /// </summary>
    public void Equip(){
        BallChange.material = BallList[GameManager_st.Inst.Setting.BallNum];
        ClothChange.material = ClothList[GameManager_st.Inst.Setting.ClothNum];
        AmplifyForce = OtherList[GameManager_st.Inst.Setting.OtherNum];
    }
    /// <summary>
    /// Saves ItemSelect into the slot of the open tab (0 cloth, 1 ball, 2 other), then applies all
    /// three saved selections the way Equip does.
    /// </summary>
    public void EquipBUTTON()
    {
        switch (StoreSelect)
        {
            case 0 :
                {
                    GameManager_st.Inst.Setting.ClothNum = ItemSelect;
                    break;
                }
            case 1 :
                {
                    GameManager_st.Inst.Setting.BallNum = ItemSelect;
                    break;
                }
            case 2 :
                {
                    GameManager_st.Inst.Setting.OtherNum = ItemSelect;
                    break;
                }
        }
        BallChange.material = BallList[GameManager_st.Inst.Setting.BallNum];
        ClothChange.material = ClothList[GameManager_st.Inst.Setting.ClothNum];
        AmplifyForce = OtherList[GameManager_st.Inst.Setting.OtherNum];
    }
    
    /// <param name="store"> 0 cloth, 1 ball, 2 other</param>
    public void StoreSelectButton(int store)
    {
        // Restores the saved items first, so a preview left over from the previous tab is cleared
        // before the new tab previews its selection.
        Equip();
        // UpdateBOX reads this to choose the owned list, the prices and the preview target, so it
        // has to be set before ItemSelectButton is called below.
        StoreSelect = store;
        switch(store)
        {
            case 0 :
            {
                ItemSelectButton(GameManager_st.Inst.Setting.ClothNum); // select button knows StoreSelect
                // Children 0 to 5 of panel 7 are the item slots. Children 9, 10 and 11 are the tab
                // buttons, drawn at full size when active and at 0.8 otherwise.
                for(int i=0; i<6; ++i){
                    UI.GetChild(7).GetChild(i).gameObject.SetActive(true);
                    UI.GetChild(7).GetChild(i).GetChild(0).GetComponent<Image>().sprite = ClothIcon[i];
                }
                UI.GetChild(7).GetChild(9).GetComponent<RectTransform>().localScale = Vector3.one;
                UI.GetChild(7).GetChild(10).GetComponent<RectTransform>().localScale = Vector3.one * 0.8f;
                UI.GetChild(7).GetChild(11).GetComponent<RectTransform>().localScale = Vector3.one * 0.8f;
                break;
            }
            case 1 :
            {
                ItemSelectButton(GameManager_st.Inst.Setting.BallNum);
                for(int i=0; i<6; ++i){
                    UI.GetChild(7).GetChild(i).gameObject.SetActive(true);
                    UI.GetChild(7).GetChild(i).GetChild(0).GetComponent<Image>().sprite = BallIcon[i];
                }
                UI.GetChild(7).GetChild(9).GetComponent<RectTransform>().localScale = Vector3.one * 0.8f;
                UI.GetChild(7).GetChild(10).GetComponent<RectTransform>().localScale = Vector3.one;
                UI.GetChild(7).GetChild(11).GetComponent<RectTransform>().localScale = Vector3.one * 0.8f;
                break;
            }
            case 2 :
            {
                // The "other" tab has two items, so slots 2 to 5 are hidden. The cloth and ball
                // tabs turn them back on.
                ItemSelectButton(GameManager_st.Inst.Setting.OtherNum);
                UI.GetChild(7).GetChild(0).GetChild(0).GetComponent<Image>().sprite = OtherIcon[0];
                UI.GetChild(7).GetChild(1).GetChild(0).GetComponent<Image>().sprite = OtherIcon[1];
                for(int i=2; i<6; ++i){
                    UI.GetChild(7).GetChild(i).gameObject.SetActive(false);
                }
                UI.GetChild(7).GetChild(9).GetComponent<RectTransform>().localScale = Vector3.one * 0.8f;
                UI.GetChild(7).GetChild(10).GetComponent<RectTransform>().localScale = Vector3.one * 0.8f;
                UI.GetChild(7).GetChild(11).GetComponent<RectTransform>().localScale = Vector3.one;
                break;
            }
            default:
            {
                Debug.Log("ERRORORORORO");
                break;
            }
        }
        
    }
    /// <summary>
    /// UpdateBOX repaints every slot as owned or for sale, and this then paints the chosen slot
    /// with BOX_select. Running them the other way round would erase the highlight.
    /// </summary>
    public void ItemSelectButton(int item)
    {
        ItemSelect = item;
        UpdateBOX();
        UI.GetChild(7).GetChild(item).GetComponent<Image>().sprite = BOX_select;
        
    }
    public Sprite BOX_own, BOX_sell, BOX_select;
    int StoreSelect, ItemSelect;
    /// <summary>
    /// Picks the owned list and price list for the open tab and previews the chosen item on the
    /// ball, the kicker or AmplifyForce. Children 6 and 7 (7 holds the price text) show for items
    /// not owned, and child 8 shows for owned items.
    /// </summary>
    public void UpdateBOX()
    {
        #region select store and test it can buy 
        List<int> owned;
        switch(StoreSelect)
        {
            case 0 :
            {
                owned = GameManager_st.Inst.Setting.HasCloth;
                Price = ClothPrice;
                ClothChange.material = ClothList[ItemSelect];
                break;
            }
            case 1 :
            {
                owned = GameManager_st.Inst.Setting.HasBall;
                Price = BallPrice;
                BallChange.material = BallList[ItemSelect];
                break;
            }
            case 2 :
            {
                owned = GameManager_st.Inst.Setting.HasOther;
                Price = OtherPrice;
                AmplifyForce = OtherList[ItemSelect];
                break;
            }
            default: 
            {
                Debug.Log("ERROR FROM UpdateBOX!!!!!!!!!!!!!!!!!");
                owned = GameManager_st.Inst.Setting.HasOther;
                Price = OtherPrice;
                break;
            }
        }
        #endregion
        for(int i=0; i<6; ++i)
        {
            // The slot index is also the item index, so owning item i paints slot i with BOX_own.
            if(owned.Contains(i)) UI.GetChild(7).GetChild(i).GetComponent<Image>().sprite = BOX_own;
            else UI.GetChild(7).GetChild(i).GetComponent<Image>().sprite = BOX_sell;
            if(owned.Contains(ItemSelect)){
                UI.GetChild(7).GetChild(6).gameObject.SetActive(false);
                UI.GetChild(7).GetChild(7).gameObject.SetActive(false);
                UI.GetChild(7).GetChild(8).gameObject.SetActive(true);
            }
            else{
                UI.GetChild(7).GetChild(6).gameObject.SetActive(true);
                UI.GetChild(7).GetChild(7).gameObject.SetActive(true);
                UI.GetChild(7).GetChild(8).gameObject.SetActive(false);
                if(i < Price.Count) UI.GetChild(7).GetChild(7).GetChild(0).GetComponent<Text>().text = Price[ItemSelect].ToString();
            }
        }
    }
    public void BuyButton(){
        // Price is the list UpdateBOX chose for the open tab. If gold is short nothing is bought,
        // and the lines after the if only repaint and reapply.
        if(GameManager_st.Inst.Gold >= Price[ItemSelect]){ // buy and equip
            GameManager_st.Inst.Gold -= Price[ItemSelect];
            UI.GetChild(2).GetChild(0).GetComponent<Text>().text = GameManager_st.Inst.Gold.ToString();
            switch(StoreSelect){
                case 0 : {
                    // A purchase marks the item owned and also makes it the saved choice for that
                    // tab.
                    GameManager_st.Inst.Setting.HasCloth.Add(ItemSelect);
                    GameManager_st.Inst.Setting.ClothNum = ItemSelect;
                    break;
                }
                case 1 : {
                    GameManager_st.Inst.Setting.HasBall.Add(ItemSelect);
                    GameManager_st.Inst.Setting.BallNum = ItemSelect;
                    break;
                }
                case 2 : {
                    GameManager_st.Inst.Setting.HasOther.Add(ItemSelect);
                    GameManager_st.Inst.Setting.OtherNum = ItemSelect;
                    break;
                }
            }
        }
        //else nothing to do
        ItemSelectButton(ItemSelect);
        Equip();
    }
    #endregion
    /// <summary>
    /// Hides the home panels, shows reset button 10 and sets status to inGame before ResetAll, so
    /// ResetAll sets up a level instead of going home.
    /// </summary>
    public void StartButton() // game start in browser menu
    {
        UI.GetChild(1).gameObject.SetActive(false); // cubemenu
        UI.GetChild(5).gameObject.SetActive(false);
        UI.GetChild(4).gameObject.SetActive(false);
        UI.GetChild(10).gameObject.SetActive(true); // reset 
        GameManager_st.Inst.GameStatus = Status.inGame;
        ResetAll();
    }

    /// <summary>
    /// StopAllCoroutines cancels any pending WinDelay or DelayKick, so a shot from the previous
    /// attempt cannot kick or reload into the new one. In timed mode it would also stop the
    /// countdown, which is why ReLoadTest uses OneMinReset there.
    /// </summary>
    private void ResetAll()
    {
        StopAllCoroutines();
        UI.GetChild(11).gameObject.SetActive(false);
        Equip();
        if(BallTrailINS != null){
            Destroy(BallTrailINS);
        }
        Fire.SetActive(false);
        if(GameManager_st.Inst.GameStatus == Status.Home)
        {
            GoToMain();
            return;
        }
        Camera.main.fieldOfView = 70.0f;
        UI.GetChild(0).gameObject.SetActive(false); // win display
        UI.GetChild(2).gameObject.SetActive(true);
        UI.GetChild(2).GetChild(0).GetComponent<Text>().text = GameManager_st.Inst.Gold.ToString();
        LevelText.text = GameManager_st.Inst.Level.ToString();
        UI.GetChild(8).gameObject.SetActive(false);

        // Seeding with 38293 plus the level makes the two Random.Range calls below return the same
        // spot on every retry of a level. Level 4, for example, always uses seed 38297.
        Random.InitState( 38293 + GameManager_st.Inst.Level );

        // x is drawn from about -20 to 20 and z from about -35 to -11, so the ball is always on
        // the negative-z side of the origin. The height is fixed at 0.465.
        transform.position = new Vector3( Random.Range(-20.001f,20), 0.465f, Random.Range(-35.001f,-11) );
        TouchState = State.Standby;
        // The camera is placed 5 units further out along the ball's horizontal direction from the
        // origin and 2.2 up. A ball at (0, 0.465, -20) puts the camera at (0, 2.665, -25).
        Camera.main.transform.position = new Vector3(transform.position.x, 0, transform.position.z).normalized * 5.0f + 2.2f * Vector3.up + transform.position;
        // Aims at the point (0, 0.375z + 4.125, 0) on the vertical axis. At z = -11 that is the
        // origin, and at z = -20 it is y = -3.375, so farther balls tilt the view lower.
        Camera.main.transform.LookAt(Vector3.down * (-0.375f * transform.position.z -4.125f));
        // The kicker stands at the ball's ground position, faces the origin and is then turned 30°
        // about the vertical axis.
        JulyPos.position = new Vector3(transform.position.x, 0, transform.position.z);
        JulyPos.LookAt(Vector3.zero);
        JulyPos.Rotate(0,30,0);

        // Has to run after the camera is placed. Otherwise the drag-length origin would come from
        // the previous camera.
        BallOnScreenPos = Camera.main.WorldToScreenPoint(transform.position);
        KickNow = KickStatus.Start;
        TouchID = -1;
        prevTouch = new Touch();
        curTouch = new Touch();
        RB.velocity = Vector3.zero;
        RB.angularVelocity = Vector3.zero;
        RB.drag = DefaultDrag;
        FirstTimeHitNet = true;
        JulyKickControl.SetBool("Reset",true);
        JulyKickControl.SetBool("GoKick",false);
        WinGame = false;
        WinGameOnce = true;
        if (ManWallINS != null) Destroy(ManWallINS);
        ManWallHold.position = new Vector3(transform.position.x * 0.4f, 0, transform.position.z * 0.4f);
        ManWallHold.LookAt(Vector3.zero);
        ManWallINS = Instantiate(ManWall, ManWallHold);
        // render settings
        if(GameManager_st.Inst.Level % 3 == 0){
        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
        RenderSettings.ambientLight = new Color(0.35f, 0.36f, 0.43f);
        Camera.main.backgroundColor = new Color(0.14f,0.15f,0.27f);
        Camera.main.clearFlags = CameraClearFlags.Color;
        if(Std_inst != null) Destroy(Std_inst);
        if(Ice_inst != null) Destroy(Ice_inst);
        if(Mo_inst != null) Destroy(Mo_inst);
        Ice_inst = Instantiate(Scene_ice);}
        else if(GameManager_st.Inst.Level % 5 == 0){
        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
        RenderSettings.ambientLight = new Color(0.35f,0.35f,0.35f);
        Camera.main.backgroundColor = new Color(0,0,0);
        Camera.main.clearFlags = CameraClearFlags.Color;
        if(Std_inst != null) Destroy(Std_inst);
        if(Ice_inst != null) Destroy(Ice_inst);
        if(Mo_inst != null) Destroy(Mo_inst);
        Mo_inst = Instantiate(Scene_mo);}
        else{
        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
        RenderSettings.ambientLight = new Color(0.6f,0.6f,0.6f);
        Camera.main.clearFlags = CameraClearFlags.Skybox;
        if(Std_inst != null) Destroy(Std_inst);
        if(Ice_inst != null) Destroy(Ice_inst);
        if(Mo_inst != null) Destroy(Mo_inst);
        Std_inst = Instantiate(Scene_std);
        // The four cloth pieces under child 1 of child 3 of the standard scene are given the
        // ball's SphereCollider, so their cloth simulation reacts to the ball.
        Transform clothPieces = Std_inst.transform.GetChild(3).GetChild(1);
        for(int i=0;i<4;++i){
            clothPieces.GetChild(i).GetComponent<Cloth>().sphereColliders = new ClothSphereColliderPair[]{ new ClothSphereColliderPair(SC) };
        }
        } 
        if(GameManager_st.Inst.Level <= 3) UI.GetChild(11).gameObject.SetActive(true);
    }
    public Transform RotateShow;
    public Material ArrowColor;
    /// <summary>
    /// Runs touch handling every frame. GoToMain sets TouchState to Done, so drags on the home
    /// screen do not start a kick.
    /// </summary>
    private void Update()
    {


        HandleTouchInput();
        // Escape is the key Unity reports for the Android back button, so it goes through the same
        // status-based BackButton.
        if(Input.GetKeyDown(KeyCode.Escape)){
            BackButton();
        }
        // Keeps the trail object at the ball's position every frame while it exists.
        if(BallTrailINS != null){
            BallTrailRender.transform.position = transform.position;
        }
        if(GameManager_st.Inst.GameStatus == Status.Home || GameManager_st.Inst.GameStatus == Status.Store)
        {
            float turnDegrees = 0.0f;
 
            if (Input.touchCount > 0)
            {
                // Converts horizontal finger speed into a turn. A 54 px move on a 1080 px-wide
                // screen in a 1/60 s frame gives 0.05 / 0.0167 × 10 ≈ 30°, and the minus sign
                // below turns it the opposite way.
                turnDegrees = Input.GetTouch(0).deltaPosition.x / Screen.width / Time.deltaTime * 10;
            } 
            else
            {
                turnDegrees = 0;
            }
            RotateShow.Rotate(0.0f, -turnDegrees, 0.0f);
        }
    }
    
    #region touch input
    /// <summary>
    /// Follows one finger across frames. prevTouch always receives last frame's touch. If the
    /// followed finger is still down it is OldTouch. With other fingers down, touch 0 is returned
    /// as NewTouch. With no fingers, NoTouch leaves nowTouch unchanged, so after release both
    /// values keep the finger's last known data.
    /// </summary>
    MobileState GetUniqueTouch(int touchID, ref Touch nowTouch, ref Touch prevTouch)
    {
        prevTouch = nowTouch;

        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).fingerId == touchID)
                {
                    nowTouch = Input.GetTouch(i);
                    return MobileState.OldTouch;
                }
            }

            nowTouch = Input.GetTouch(0);
            return MobileState.NewTouch;
        }

        return MobileState.NoTouch;
    }
    void HandleTouchInput()
    {
        MobileState state = GetUniqueTouch(TouchID, ref curTouch, ref prevTouch);

        // Adopting the new finger's ID makes it OldTouch from the next frame on, so a fresh touch
        // waits one frame before it drives the state machine.
        if (state == MobileState.NewTouch)
        {
            TouchID = curTouch.fingerId;
        }

        Ray vectorR;
        float rayDistance;
        Vector3 p;
        Touch usedTouch;
        // A held finger aims with its current position. A release or new touch uses the previous
        // frame's touch, which for a release is where the finger last was.
        if(state == MobileState.OldTouch)
        {
            vectorR = Camera.main.ScreenPointToRay(curTouch.position);
            // Plane.Raycast leaves rayDistance negative when the plane lies behind the ray, as
            // happens for points above the horizon. p then falls on the opposite side, and the
            // release code corrects for that.
            new Plane(Vector3.up, new Vector3(0, ballRadius, 0)).Raycast(vectorR, out rayDistance);
            p = vectorR.origin + vectorR.direction * rayDistance;
            usedTouch = curTouch;
        }
        else
        {
            vectorR = Camera.main.ScreenPointToRay(prevTouch.position);
            new Plane(Vector3.up, new Vector3(0, ballRadius, 0)).Raycast(vectorR, out rayDistance);
            p = vectorR.origin + vectorR.direction * rayDistance;
            usedTouch = prevTouch;
        }
        // The aiming states advance only while the followed finger stays down. Every other case
        // goes to the release branch below.
        if(state == MobileState.OldTouch)
        {
        switch(TouchState)
        {
            case State.Done:
            {
                break;
            }
            case State.Standby:
            {
                TouchState = State.Move;
                break;
            }
            case State.Move:
            {
                // Speed is measured in screen fractions per second. At 60 fps the 0.066 threshold
                // is a move of about 0.0011 of the screen per frame, roughly 1 px on a 1080 px
                // axis.
                if(new Vector2(curTouch.deltaPosition.x / Screen.width, curTouch.deltaPosition.y / Screen.height).magnitude / Time.deltaTime < 0.066f)
                {
                    TouchState = State.MoveToStop;
                    StopTimer = Time.time;
                }
                Vector2 dir = usedTouch.position - BallOnScreenPos;
                KickDirArrow.position = transform.position;
                // Points the arrow from the ground point under the finger through the ball and
                // beyond, so the shot goes away from where the finger is.
                KickDirArrow.LookAt(transform.position + (transform.position - p));
                Vector3 tscale = KickDirArrow.localScale;
                // Length is 13 × (distance from the ball on screen, in screen fractions) ×
                // AmplifyForce. A finger 0.2 of the screen away with AmplifyForce 1 gives 2.6.
                tscale.z = 13 * new Vector2(dir.x / Screen.width, dir.y / Screen.height).magnitude * AmplifyForce;
                // Blends from yellow at length 0 to orange-red at length 3. Unclamped, so longer
                // arrows extrapolate past red.
                ArrowColor.SetColor("_EmissionColor",Color.LerpUnclamped(new Color(1.0f,1.0f,0.2f),new Color(1.0f,0.137f,0),tscale.z / 3) );
                KickDirArrow.localScale = tscale;
                KickDirArrow.gameObject.SetActive(true);
                // Dragging into the upper half of the screen cancels the aim and hides the arrow.
                if(curTouch.position.y > Screen.height / 2)
                {
                    TouchState = State.Standby;
                    KickDirArrow.gameObject.SetActive(false);
                }
                break;
            }
            case State.MoveToStop:
            {
                if(new Vector2(curTouch.deltaPosition.x / Screen.width, curTouch.deltaPosition.y / Screen.height).magnitude / Time.deltaTime < 0.066f)
                {
                    // After 0.2 s still, the ring appears at the aim point and shrinks in x and z
                    // from 1 to 0.6 over the next 0.3 s.
                    if(Time.time - StopTimer > 0.2f)
                    {
                        LockLarge.position = p;
                        LockLarge.localScale = Vector3.Lerp(Vector3.one, new Vector3(0.6f, 1, 0.6f), (Time.time - StopTimer - 0.2f) / 0.3f);
                        LockLarge.gameObject.SetActive(true);
                    }
                    // After 0.5 s still, the aim locks. Kick state freezes FinalKickDir, and the
                    // path trail, lock sound and 0.5 s small-lock flash start.
                    if(Time.time - StopTimer > 0.5f)
                    {
                        TouchState = State.Kick;
                        KickPath.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(curTouch.position.x, curTouch.position.y) + Vector3.forward * PathScale);
                        KickPath.gameObject.SetActive(true);
                        GameManager_st.Inst.PlaySound(Sound.Lock);
                        LockSmall.position = LockLarge.position;
                        LockLarge.gameObject.SetActive(false);
                        LockSmall.gameObject.SetActive(true);
                        StartCoroutine("DeleteLock");
                    }
                }
                else
                {
                    // Moving again before the lock returns to Move and hides the ring, so the 0.5
                    // s hold starts over.
                    TouchState = State.Move;
                    LockLarge.gameObject.SetActive(false);
                }
                
                Vector2 dir = usedTouch.position - BallOnScreenPos;
                KickDirArrow.LookAt(transform.position + (transform.position - p));
                Vector3 tscale = KickDirArrow.localScale;
                tscale.z = 13 * new Vector2(dir.x / Screen.width, dir.y / Screen.height).magnitude * AmplifyForce;
                ArrowColor.SetColor("_EmissionColor",Color.LerpUnclamped(new Color(1.0f,1.0f,0.2f), new Color(1.0f,0.137f,0),tscale.z / 3) );
                KickDirArrow.localScale = tscale;
                Vector3 groundKick = transform.position - p;
                // tan(0.3141592) ≈ 0.325, so the launch direction rises about 18° above the ground
                // direction whatever the drag length.
                Vector3 liftedKick = groundKick + groundKick.magnitude * Mathf.Tan(0.3141592f) * Vector3.up;
                // The magnitude is the screen-fraction drag length. A drag of 0.3 becomes a 36 ×
                // AmplifyForce impulse in FixedUpdate.
                FinalKickDir = liftedKick.normalized * new Vector2(dir.x / Screen.width, dir.y / Screen.height).magnitude;
                LastKickP = p;
                if(curTouch.position.y > Screen.height / 2)
                {
                    TouchState = State.Standby;
                    KickDirArrow.gameObject.SetActive(false);
                    KickPath.gameObject.SetActive(false);
                }
                break;
            }
            case State.Kick:
            {
                // Once locked, only the path trail follows the finger. FinalKickDir and LastKickP
                // keep the values from the lock frame.
                KickPath.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(curTouch.position.x, curTouch.position.y) + Vector3.forward * PathScale);
                break;
            }
            default:
            {
                Debug.Log("ERROR: MouseInput() 252343");
                break;
            }
            }
        }
        else
        {
            // A shot fires only on release from the locked Kick state.
            if(TouchState == State.Kick)
            {
                TouchState = State.Done;
                KickDirArrow.gameObject.SetActive(false);
                KickPath.gameObject.SetActive(false);
                // Signed angle about the vertical axis, at LastKickP, between the direction to the
                // ball and the direction to the release point. It measures how far the finger
                // swept sideways after locking.
                float FKAngle = Vector3.SignedAngle(transform.position - LastKickP, p - LastKickP, Vector3.up);
                // A negative ray distance means p was projected behind the camera, so the angle is
                // shifted by 180° to point the right way.
                if(rayDistance < 0){
                    if(FKAngle > 0.0f) FKAngle -= 180;
                    else FKAngle += 180;
                }
                // Folds the angle into -90..90, so a sweep past the ball on either side counts as
                // a smaller spin. 120 becomes 60 and -150 becomes -30.
                if(FKAngle > 90)
                {
                    FinalSpin = 180 - FKAngle;
                }
                else
                {
                    if(FKAngle < -90)
                    {
                        FinalSpin = -FKAngle - 180;
                    }
                    else FinalSpin = FKAngle;
                }
                // Angles under 6° are a dead zone with no spin. Larger ones are scaled, so 40°
                // gives 0.5, which FixedUpdate turns into a vertical torque impulse of 20.
                if(Mathf.Abs(FinalSpin) < 6)
                {
                    FinalSpin = 0.0f;
                }
                else
                {
                    FinalSpin /= 80.0f;
                }
                // KickNow is Start only until the first locked release after a reset, so each
                // reset allows a single kick.
                if(KickNow == KickStatus.Start)
                {
            if(BallTrailINS != null){
            Destroy(BallTrailINS);
            }
            BallTrailINS = Instantiate(BallTrailOBJ, transform);
            BallTrailRender = BallTrailINS.GetComponent<TrailRenderer>();
                // DelayKick waits 0.75 s before kicking, so the ball leaves during the kicker's
                // GoKick animation started on the next line.
                StartCoroutine("DelayKick");
                JulyKickControl.SetBool("GoKick",true);
                JulyKickControl.SetBool("Reset",false);
                }
            }
            else
            {
                // A release without a lock only clears the aiming visuals. Done is kept, so a
                // finished shot cannot be aimed again.
                if(TouchState != State.Done)
                    TouchState = State.Standby;
                KickDirArrow.gameObject.SetActive(false);
                KickPath.gameObject.SetActive(false);
                LockLarge.gameObject.SetActive(false);
            }
        }

    }
    IEnumerator DeleteLock()
    {
        yield return new WaitForSeconds(0.5f);
        LockSmall.gameObject.SetActive(false);
    }
    #endregion
    
    public GameObject BallTrailOBJ;
    GameObject BallTrailINS;
    TrailRenderer BallTrailRender;
    /// <summary>
    /// Stops every coroutine, the timed-mode countdown included, places the camera, kicker and ball
    /// at fixed home spots, rebuilds the standard scene, sets TouchState to Done so kicking stays
    /// blocked, and shows the home panels.
    /// </summary>
    private void GoToMain() // in game back button
    {
        StopAllCoroutines();
        UI.GetChild(11).gameObject.SetActive(false);
        if(BallTrailINS != null){
            Destroy(BallTrailINS);
            // Setting the field to null here lets the null checks in Update skip the trail right
            // away, because Destroy takes effect at the end of the frame.
            BallTrailINS = null;
        }
        GameManager_st.Inst.GameStatus = Status.Home;
        UI.GetChild(10).gameObject.SetActive(false); // reset 
        JulyKickControl.SetBool("Reset",true);
        JulyKickControl.SetBool("GoKick",false);
        LockSmall.gameObject.SetActive(false);
        LockLarge.gameObject.SetActive(false);
        Camera.main.transform.position = new Vector3(-5.72f,0.48f,-22.78f);
        Camera.main.transform.eulerAngles = new Vector3(3.563f,19.03f,0);
        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
        RenderSettings.ambientLight = new Color(0.6f,0.6f,0.6f);
        Camera.main.clearFlags = CameraClearFlags.Skybox;
        Camera.main.fieldOfView = 53.7f;
        JulyKickControl.transform.position = new Vector3(-4.282894f,0,-20.2493f);
        JulyKickControl.transform.eulerAngles = new Vector3(0,177.401f,0);
        transform.position = new Vector3(-3.67f,0.165f,-18.34f);
        RB.velocity = Vector3.zero;
        RB.angularVelocity = Vector3.zero;
        if (ManWallINS != null) Destroy(ManWallINS);
        if(Std_inst != null) Destroy(Std_inst);
        if(Ice_inst != null) Destroy(Ice_inst);
        if(Mo_inst != null) Destroy(Mo_inst);
        Std_inst = Instantiate(Scene_std);
        UI.GetChild(0).gameObject.SetActive(false); // win display
        UI.GetChild(2).gameObject.SetActive(false);
        TouchState = State.Done;
        UI.GetChild(1).gameObject.SetActive(true); // cubemenu
        UI.GetChild(5).gameObject.SetActive(true);
        UI.GetChild(4).gameObject.SetActive(true);
        UI.GetChild(8).gameObject.SetActive(true);
    }
    SphereCollider SC;
    private void FixedUpdate()
    {
        // Runs on the single physics step after DelayKick sets Kick. Setting Done first keeps the
        // impulse from repeating.
        if(KickNow == KickStatus.Kick)
        {
            KickNow = KickStatus.Done;
            RB.AddForce(FinalKickDir * 120 * AmplifyForce, ForceMode.Impulse);
            // FinalSpin becomes a spin about the vertical axis, which the curve force below turns
            // into a sideways bend.
            RB.AddTorque(Vector3.up * FinalSpin * 40, ForceMode.Impulse);
        }
        else
        {
            // Every later step adds a force of angularVelocity × velocity × 0.04, which curves a
            // spinning ball, and a small pull of 0.001 × velocity against motion. Spin (0,5,0) at
            // velocity (0,0,20) gives a force of (4,0,0).
            RB.AddForce(Vector3.Cross(RB.angularVelocity, RB.velocity) * 0.04f - RB.velocity * 0.001f, ForceMode.Force);
        }
    }
    /// <summary>
    /// WinGame is true once the current shot has scored, and DelayKick checks it. WinGameOnce
    /// allows one goal per shot and is cleared in timed mode when time runs out.
    /// </summary>
    bool WinGame, WinGameOnce;
    private void OnTriggerEnter(Collider other)
    {
        // Scores once per shot, whatever the mode: level, timed-mode score and, in WinDelay, gold
        // all go up.
        if(other.tag == "Goal_tag" && WinGameOnce)
        {
            WinGame = true;
            WinGameOnce = false;
            GameManager_st.Inst.Level ++;
            OneMinCurrentScore ++;
            StartCoroutine("WinDelay");
        }
        if(other.tag == "Net_tag" && FirstTimeHitNet)
        {
            // Drag 1000 nearly stops the ball in the net. DragBall restores DefaultDrag after 0.1
            // s, and FirstTimeHitNet keeps later net contacts from doing this again.
            RB.drag = 1000;
            FirstTimeHitNet = false;
            StartCoroutine("DragBall");
        }
    }
    Text LevelText;
    /// <summary>
    /// Shows the already-raised level and gold at once, keeps the fire effect on for 3 s, then
    /// starts the next attempt.
    /// </summary>
    IEnumerator WinDelay()
    {
        GameManager_st.Inst.PlaySound(Sound.Goal);
        if(GameManager_st.Inst.Setting.EnableVibrate)
        {
            Handheld.Vibrate();
        }
        GameManager_st.Inst.Gold += 10;
        Fire.SetActive(true);
        UI.GetChild(2).GetChild(0).GetComponent<Text>().text = GameManager_st.Inst.Gold.ToString();
        LevelText.text = GameManager_st.Inst.Level.ToString();
        yield return new WaitForSeconds(3.0f);
        Fire.SetActive(false);
        ReLoadTest();
    }
    /// <summary>
    /// Kicks about 0.767 s after release. In timed mode panel 0 appears 0.5 s after the kick.
    /// Without a goal, panel 0 appears about 2.77 s after release and the attempt reloads 4 s
    /// later. On a goal, WinDelay does the reload.
    /// </summary>
    IEnumerator DelayKick()
    {
        yield return new WaitForSeconds(0.75f);
        GameManager_st.Inst.PlaySound(Sound.Kick);
        yield return new WaitForSeconds(0.017f);
        KickNow = KickStatus.Kick;
        yield return new WaitForSeconds(0.5f);
        if(bInOneMinMode) UI.GetChild(0).gameObject.SetActive(true); // win display
        yield return new WaitForSeconds(1.5f);
        if(!WinGame) UI.GetChild(0).gameObject.SetActive(true); // win display
        yield return new WaitForSeconds(4);
        if(!WinGame) ReLoadTest();
    }
    IEnumerator DragBall()
    {
        // Waits DefaultDrag seconds, 0.1 s, while the net braking drag stays in force.
        yield return new WaitForSeconds(DefaultDrag); // let drag value lasts longer
        RB.drag = DefaultDrag;
    }
    #region backbutton settingbutton 
    bool bInOneMinMode;
    int OneMinCurrentScore;
    public void BackButton() 
    {
        switch(GameManager_st.Inst.GameStatus)
        {
            // Back on the home screen calls the manager's quit, and back during a timed game is
            // ignored.
            case Status.Home: {
                GameManager_st.Inst.MyQuit();
                break;
            }
            case Status.inGame: {
                if(bInOneMinMode){
                //do nothing
                }
                else{GoToMain();}
                break;
            }
            case Status.Setting: {
                SettingPanelOK();
                break;
            }
            // Closing the store restores the saved items before GoToMain rebuilds the home layout.
            case Status.Store: {
                StoreClose();
                GoToMain();
                break;
            }
            default: {
                Debug.Log("GameManager Error");
                break;
            }
        }
        return;
    }
    /// <summary>
    /// Timed mode goes to OneMinReset so the countdown survives. Otherwise, from level 5 up, an
    /// interstitial is shown when (int)(Time.time × 7) is a multiple of 4. At Time.time 10.3 that
    /// is 72, so an ad shows, and at 10.0 it is 70, so none does.
    /// </summary>
    public void ReLoadTest() // reload button or courtine
    {
        if(bInOneMinMode){
            OneMinReset();
        }
        else
        {
            if(GameManager_st.Inst.Level >= 5 && (int)(Time.time * 7) % 4 == 0){
                ShowAd();
            }
        ResetAll();
        }
        
    }
    public void SettingButton()
    {
        UpdateSoundVibrate();
        UI.GetChild(5).gameObject.SetActive(false);
        UI.GetChild(1).gameObject.SetActive(false);
        UI.GetChild(4).gameObject.SetActive(false);
        UI.GetChild(6).gameObject.SetActive(true);
        UI.GetChild(8).gameObject.SetActive(false);
        GameManager_st.Inst.GameStatus = Status.Setting;
    }
    public void SettingPanelOK()
    {
        UI.GetChild(5).gameObject.SetActive(true);
        UI.GetChild(1).gameObject.SetActive(true);
        UI.GetChild(4).gameObject.SetActive(true);
        UI.GetChild(6).gameObject.SetActive(false);
        UI.GetChild(8).gameObject.SetActive(true);
        GameManager_st.Inst.GameStatus = Status.Home;
    }

    /// <summary>
    /// Shows each toggle's icon in white when its setting is on and fully transparent when off.
    /// Sound is child 0 of panel 6 and vibration is child 1.
    /// </summary>
    public void UpdateSoundVibrate()
    {
        if(GameManager_st.Inst.Setting.EnableSound)
        {
            UI.GetChild(6).GetChild(0).GetComponent<Image>().color = Color.white;
        }
        else
        {
            UI.GetChild(6).GetChild(0).GetComponent<Image>().color = Color.clear;
            
        }
        if(GameManager_st.Inst.Setting.EnableVibrate)
        {
            UI.GetChild(6).GetChild(1).GetComponent<Image>().color = Color.white;
        }
        else
        {
            UI.GetChild(6).GetChild(1).GetComponent<Image>().color = Color.clear;
            
        }
    }
    public void SoundCheck()
    {
        // Flips the stored flag and redraws both icons.
        GameManager_st.Inst.Setting.EnableSound = !GameManager_st.Inst.Setting.EnableSound;
        UpdateSoundVibrate();
    }
    public void VibrateCheck()
    {
        GameManager_st.Inst.Setting.EnableVibrate = !GameManager_st.Inst.Setting.EnableVibrate;
        UpdateSoundVibrate();
    }
    #endregion
}
