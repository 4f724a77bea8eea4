/*
 * Drives a melee monster. InitLevel writes its Level-based stats into StatsVonGameObject. A
 * Collisionpassiert message aims spawnPoint and raycasts; if it sees the player it sets
 * isAttacking, Angreifer and VerfolgendesZiel. Update then calls attackM, which fires a
 * projectile, restarts the AttackBarM fill and blocks attacks for Attackspeed seconds. While
 * gegnerVerfolgen is set, Update calls verfolgeGegner each frame as long as Angreifer is set.
 * Three seconds after sight is lost, stopGegnerVerfolgung clears Angreifer unless the player was
 * seen again meanwhile.
 */
using UnityEngine;

public class StandardMonster : MonoBehaviour
{

    [TextArea(3,10)]
    public string MonsterInfo;
    public string MonsterName = "Name";
    public int Level = 1;

    // Maximale Health = StartMaxhealthPoints + Level * maxhealthPointsLevelMulti 
    [Header("MaxHealthPoints Stats")]
    public float StartMaxhealthPoints = 100f;
    public float maxhealthPointsLevelMulti = 5f;

    // Schaden = StartSchadenPoints + level * SchadenPointsLevelMulti
    [Header("SchadenPoints Stats")]
    public float StartSchadenPoints ;
    public float SchadenPointsLevelMulti = 1f;
    /// <summary>
    /// This field sits under the damage header in the Inspector but feeds AttackZeitReichweite in
    /// InitLevel.
    /// </summary>
    public float AttackZeitReichweitePointsLevelMulti;

    [Header("AttackZeitReichweitePoints Stats")]
    public float StartAttackZeitReichweitePoints = 0.06F;

    // Speed = StartSpeedPoints + level * SpeedPointsLevelMulti
    [Header("SpeedPoints Stats")]
    public float StartSpeedPoints = 3f;
    public float SpeedPointsLevelMulti;

    // Attackspeed = StartAttackspeedPoints + level * AttackspeedPointsLevelMulti
    [Header("AttackspeedPoints Stats")]
    public float StartAttackspeedPoints = 0.5f;
    public float AttackspeedPointsLevelMulti;

    // Aggressionreichweite = StartAggressionReichweitePoints + level * AggressionReichweitePointsLevelMulti
    [Header("AggressionReichweitePoints Stats")]
    public float StartAggressionReichweitePoints = 20f;
    public float AggressionReichweitePointsLevelMulti;

    // periodOfHealthReg = StartperiodOfHealthRegPoints + level * periodOfHealthRegPointsLevelMulti
    [Header("periodOfHealthRegPoints Stats")]
    public float StartperiodOfHealthRegPoints;
    public float periodOfHealthRegPointsLevelMulti;

    // healthReg = StarthealthRegPoints + level * healthRegPointsLevelMulti
    [Header("healthRegPoints Stats")]
    public float StarthealthRegPoints;
    public float healthRegPointsLevelMulti;

    public GameObject Geschoss;
    public Transform spawnPoint;
    /// <summary>
    /// Force applied to each projectile along spawnPoint's forward axis.
    /// </summary>
    private float NahkampfgeschossSpeed = 500f;
    public GameObject AttackGuiM;
    /// <summary>
    /// Set by Collisionpassiert; while it is non-null, chasing continues.
    /// </summary>
    private GameObject Angreifer;
    public Animator anim;
    /// <summary>
    /// isAttacking asks for one attack; isAttackable is the cooldown gate reopened by
    /// dotrueisAttackable.
    /// </summary>
    private bool isAttacking;
    private bool isAttackable = true;
    private Vector3 Startposition;
    private Rigidbody2D rb2d;
    public Transform groundCheck;
    public LayerMask whatIsGround;
    public bool gegnerVerfolgen;
    public float maxLinkslaufen = 3f;
    public float maxRechtslaufen = 3f;
    /// <summary>
    /// Wanted facing on x, 1 for right and -1 for left, chosen in verfolgeGegner.
    /// </summary>
    private float inRichtung = -1;
    /// <summary>
    /// Point the monster walks toward, refreshed by each Collisionpassiert that sees the player and
    /// by moveTo.
    /// </summary>
    private Vector3 VerfolgendesZiel;
    public bool machtRückstoss;
    public float Rückstoss;
    public Vector3 RückstossRichtung;

    // Is player still in the AggressionReichweite?
    private bool hatDenGegnerWiederGesehen = false;
    // Is Monster already trying to stop following Player?
    private bool stopGegnerVerfolgungSchonAufgerufen = false;

    // Use this for initialization
    void Start()
    {
        rb2d = this.gameObject.GetComponent<Rigidbody2D>();
        Startposition = this.gameObject.transform.position;
        // Replaces any Animator assigned in the Inspector with the one on this object.
        anim = GetComponent<Animator>();
        // Stats are computed once here; changing Level later needs another InitLevel call.
        InitLevel();
    }

    // Update is called once per frame
    void Update()
    {
        if (isAttacking)
        {
            // The flag is inverted here, so inside attackM lookingRight is true when the monster
            // looks left.
            attackM(!GetComponent<StatsVonGameObject>().isLookingRight);
        }
        if (gegnerVerfolgen)
        {
            // While isVerwirrt is true chasing pauses, but Angreifer is kept.
            if (Angreifer != null && !this.gameObject.GetComponent<StatsVonGameObject>().isVerwirrt)
            {
                verfolgeGegner();
            }
        }
    }

    void Collisionpassiert(GameObject angreifer)
    {
        // LookAt turns spawnPoint's forward (z) axis toward the attacker; both the ray and the
        // projectile force use that axis.
        spawnPoint.transform.LookAt(angreifer.transform);
        // Only the Player and Grid layers count, so anything on Grid between the two blocks the
        // sight check.
        int layerMask = 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("Grid");
        RaycastHit2D hit = Physics2D.Raycast(spawnPoint.transform.position, spawnPoint.transform.forward, Mathf.Infinity, layerMask);
        // Attacks only if the first thing hit belongs to the object tagged Spieler; a ray that hits
        // nothing does not attack.
        if (hit.transform != null && hit.transform.root.gameObject == GameObject.FindGameObjectWithTag("Spieler").gameObject)
        {
            isAttacking = true;
            Angreifer = angreifer;
            VerfolgendesZiel = Angreifer.transform.position;
        }
    }

    /// <summary>
    /// Invoked by attackM after Attackspeed seconds to end the cooldown.
    /// </summary>
    void dotrueisAttackable()
    {
        isAttackable = true;
    }

    /// <summary>
    /// Negating x scale mirrors the object, and isLookingRight is kept in step with it.
    /// </summary>
    void Flip()
    {
        GetComponent<StatsVonGameObject>().isLookingRight = !GetComponent<StatsVonGameObject>().isLookingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    void attackM(bool lookingRight)
    {
        if (isAttackable)
        {
            // While the gate is closed, attack requests are dropped, not queued. isAttacking is
            // cleared too, so the next attack needs a new sighting.
            isAttackable = false;
            Debug.Log("Monsterattack");
            anim.SetTrigger("Attack");

            isAttacking = false;
            // Empties the bar and starts its ten-step refill, which lasts Attackspeed seconds, the
            // same as the cooldown scheduled next.
            GetComponent<AttackBarM>().attacktemp = 0;
            GetComponent<AttackBarM>().updateAttackGuiMView();
            Invoke("dotrueisAttackable", GetComponent<StatsVonGameObject>().Attackspeed);

            // The projectile gets range time, damage, damage type, owner, target and knockback
            // settings before the force is applied.
            GameObject tempgeschoss = Instantiate(Geschoss, spawnPoint.position, Quaternion.identity);
            tempgeschoss.GetComponent<NahkampfGeschossSkeleton1>().ZeitReichweite = GetComponent<StatsVonGameObject>().AttackZeitReichweite;
            tempgeschoss.GetComponent<NahkampfGeschossSkeleton1>().damage = GetComponent<StatsVonGameObject>().Schaden;
            tempgeschoss.GetComponent<NahkampfGeschossSkeleton1>().schadenart = GetComponent<StatsVonGameObject>().Schadensart;
            tempgeschoss.GetComponent<NahkampfGeschossSkeleton1>().Summoner = this.gameObject;
            tempgeschoss.GetComponent<NahkampfGeschossSkeleton1>().Gegner = Angreifer;
            tempgeschoss.GetComponent<NahkampfGeschossSkeleton1>().istRückstossAktiviert = machtRückstoss;
            tempgeschoss.GetComponent<NahkampfGeschossSkeleton1>().RückstossStärke = Rückstoss;
            tempgeschoss.GetComponent<NahkampfGeschossSkeleton1>().RückstossRichtung = RückstossRichtung;
            // kommtDasGeschossVonLinks ends up equal to lookingRight, so it is true when
            // isLookingRight is false.
            if (lookingRight == false)
            {
                tempgeschoss.GetComponent<NahkampfGeschossSkeleton1>().kommtDasGeschossVonLinks = false;
            }
            else
            {
                tempgeschoss.GetComponent<NahkampfGeschossSkeleton1>().kommtDasGeschossVonLinks = true;
            }
            tempgeschoss.GetComponent<Rigidbody2D>().AddForce(spawnPoint.transform.forward * NahkampfgeschossSpeed);

            Debug.Log(this + " Hat angegriffen");
        }
    }

    void verfolgeGegner()
    {
        int layerMask = 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("Grid");
        RaycastHit2D hit = Physics2D.Raycast(spawnPoint.transform.position, spawnPoint.transform.forward, Mathf.Infinity, layerMask);
        // Debug only: draws a 1-unit line in the Scene view that stays for 5 seconds.
        Debug.DrawRay(spawnPoint.transform.position, spawnPoint.transform.forward, Color.green, 5);
        // On losing sight, one delayed stop is scheduled. The flags keep it from being rescheduled
        // every frame. A ray that hits nothing has lost sight as well.
        if ((hit.transform == null || hit.transform.root.gameObject != GameObject.FindGameObjectWithTag("Spieler").gameObject) && hatDenGegnerWiederGesehen && !stopGegnerVerfolgungSchonAufgerufen)
        {
            hatDenGegnerWiederGesehen = false;
            stopGegnerVerfolgungSchonAufgerufen = true;
            Invoke("stopGegnerVerfolgung", 3f);
        }
        else if (hit.transform != null && hit.transform.root.gameObject == GameObject.FindGameObjectWithTag("Spieler").gameObject)
        {
            // Seeing the player again makes a pending stopGegnerVerfolgung do nothing, because it
            // checks this flag.
            hatDenGegnerWiederGesehen = true;
            stopGegnerVerfolgungSchonAufgerufen = false;
        }

        //Hier wird die Art und weise geregelt wie das Monster schaut
        float displacement = GetComponent<StatsVonGameObject>().Speed * Time.deltaTime;
        // MoveTowards never overshoots; with Speed 3 at 60 frames per second the step is 0.05.
        transform.position = Vector3.MoveTowards(transform.position, VerfolgendesZiel, displacement);
        if(Angreifer != null) {
            spawnPoint.transform.LookAt(Angreifer.transform);
        }
        Vector3 tempPos = transform.localPosition;
        // Between target.x - 1 and target.x the direction is kept, so the facing does not flip
        // back and forth. With the target at x 5, x 3.5 turns right, 4.5 keeps the old direction,
        // and 5.2 turns left.
        if (tempPos.x <= VerfolgendesZiel.x - 1f)
        {
            inRichtung = 1;
        }
        else if (tempPos.x >= VerfolgendesZiel.x)
        {
            inRichtung = -1;
        }

        // Flips only when the wanted direction and the facing flag disagree; && binds tighter than
        // ||.
        if (inRichtung < 0 && GetComponent<StatsVonGameObject>().isLookingRight || inRichtung > 0 && !GetComponent<StatsVonGameObject>().isLookingRight)
        {
            Flip();
        }

    }
    public void stopGegnerVerfolgung()
    {
        // If sight returned after scheduling, nothing happens, because the sighting branch has
        // already cleared stopGegnerVerfolgungSchonAufgerufen.
        if(!hatDenGegnerWiederGesehen) {
            Angreifer = null;
            stopGegnerVerfolgungSchonAufgerufen = false;
        }
    }

    /// <summary>
    /// Only moves the target point; walking there still needs gegnerVerfolgen and a non-null
    /// Angreifer.
    /// </summary>
    public void moveTo(Transform ZielTransform)
    {
        VerfolgendesZiel = ZielTransform.position;
    }

    /// <summary>
    /// Each stat is its Start value plus Level times its multiplier; with the defaults at Level 1,
    /// maxHealth is 100 + 1 * 5 = 105 and Speed is 3 + 0 = 3.
    /// </summary>
    public void InitLevel()
    {
        GetComponent<StatsVonGameObject>().maxHealth = StartMaxhealthPoints + Level * maxhealthPointsLevelMulti;
        GetComponent<StatsVonGameObject>().Schaden = StartSchadenPoints + Level * SchadenPointsLevelMulti;
        GetComponent<StatsVonGameObject>().AggressionReichweite = StartAggressionReichweitePoints + Level * AggressionReichweitePointsLevelMulti;
        GetComponent<StatsVonGameObject>().Speed = StartSpeedPoints + Level * SpeedPointsLevelMulti;
        GetComponent<StatsVonGameObject>().Attackspeed = StartAttackspeedPoints + Level * AttackspeedPointsLevelMulti;
        GetComponent<StatsVonGameObject>().AttackZeitReichweite = StartAttackZeitReichweitePoints + Level * AttackZeitReichweitePointsLevelMulti;

        GetComponent<StatsVonGameObject>().periodOfHealthReg = StartperiodOfHealthRegPoints + Level * periodOfHealthRegPointsLevelMulti;
        GetComponent<StatsVonGameObject>().healthReg = StarthealthRegPoints + Level * healthRegPointsLevelMulti;

        // Health is set last so the monster starts full at the newly computed maxHealth.
        GetComponent<StatsVonGameObject>().Health = GetComponent<StatsVonGameObject>().maxHealth;
    }
}
