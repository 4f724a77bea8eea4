/*
 * Controls the player. Update reads one-shot input into flags, aims the particle system and spawn
 * point at the mouse, casts spells through the InventorySystem on the canvas object, and ticks
 * mana and Ausdauer regeneration on fixed periods. FixedUpdate moves the transform from the input
 * axes, flips it, and turns the attack and block flags into actions. Those actions share one
 * cooldown flag, kannAngreifen, which Invoke releases after waffenAttackSpeed seconds. Waffeändern
 * copies a weapon's stats into the fields read there, and the add methods change the pools and
 * their maxima and redraw the bars through UpdateView.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Playercrontroller23 : MonoBehaviour
{
    public float periodOfManaReg = 1f;
    public float periodOfAusdauerReg = 1f;
    /// <summary>
    /// Absolute Time.time of the next mana tick, advanced by exactly one period per tick.
    /// </summary>
    private float nextActionTime = 0f;
    private float nextActionTimeAusdauer = 0f;
    public float speed = 10f;
    public float jumpforce = 200f;
    public float Mana = 100;
    public float maxMana = 100;
    public float manaReg = 10;
    public float Ausdauer = 100;
    public float maxAusdauer = 100;
    public float AusduaerReg = 1f;
    public float fireballSpeed = 500f;
    private float nahkampfspeed = 500f;

    //Partikelsys
    public GameObject PartikelSystemSpielerGameObject;
    public GameObject PartikelSystemSpielerGameObjectDrehen;

    //Maus Positions informationen
    private Vector3 mouseWorldPosition;

    //kannAngreifen

    private bool kannAngreifen = true;
    private bool isBlockable =true;

    public Transform groundCheck;
    public LayerMask whatIsGround;

    public Image ManaGui;
    /// <summary>
    /// Percent of the base that addmaxMana adds on top of maxMana, so 5 means 5 percent.
    /// </summary>
    public float ProzMaxMana = 0;
    public Image AusdauerGui;
    public float ProzMaxAusdauer = 0;

    // Waffen
    public GameObject fireballPrefab;
    public GameObject NahkampfPrefab;
    public Transform spawnPoint;

    // Waffen Informationen
    public GameObject Weapon;
    public float waffenStatsDamage;
    public SchadensartenEnum waffenStatsSchadensart;
    public float waffenZeitReichweite;
    public float waffenAttackSpeed;
    public GameObject Waffenrooter;
    private GameObject WeaponBild;

    //Item Collision
    public GameObject InventorySystem;

    private Rigidbody2D rb2d;
    public bool isGrounded = false;
    private bool jump = false;
    private bool isFire = false;
    private bool isAttacking = false;
    public Animator anim;
    [HideInInspector] public bool lookingRight = false;
    public Vector3 lookingDirection;
    public bool isBlocking = false;
    public Text ManaText;

    public bool isBetaeupt=false;

    public bool isVerwirrt =false;

    private InventorySystem InventorySys;

    // Start is called before the first frame update
    void Start()
    {
        // Found once by the canvas tag, because Update reads its Keycodes every frame.
        InventorySys=GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>();
        rb2d = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();

        // Mana starts full, while Ausdauer keeps its serialized value.
        Mana = maxMana;
        // The first regeneration ticks come one period after the start, so a scene loaded late does
        // not catch up tick by tick.
        nextActionTime = Time.time + periodOfManaReg;
        nextActionTimeAusdauer = Time.time + periodOfAusdauerReg;

        UpdateView();

        PartikelSystemSpielerGameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        //PartikelRichtung
        Vector3 direction = Input.mousePosition - Camera.main.WorldToScreenPoint(transform.position);
        // Angle from the player's screen position to the mouse, in degrees: a mouse straight to
        // the right gives 0, and straight above gives 90.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        PartikelSystemSpielerGameObjectDrehen.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

        // FixedUpdate reads this rotation back as lookingDirection, which is the direction attacks
        // are given.
        spawnPoint.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

        //blocking
        if (Input.GetKeyDown(KeyCode.K) || Input.GetKeyDown(KeyCode.Mouse1))
        {
            if (!isBlocking)
            {
                // Ausdauer - 10 >= 10 means at least 20 is needed, so 25 can block and 15 cannot.
                if ((Ausdauer - 10) >= 10 && !isBetaeupt)
                {
                    isBlockable = true;
                }
            }
        }

        //attacking
        if (Input.GetKeyDown(KeyCode.J) || Input.GetKeyDown(KeyCode.Mouse0))
        {
            if (!isAttacking && !isBetaeupt)
            {
                // Keys are read here because GetKeyDown is true for one frame only, and
                // FixedUpdate may not run in that frame. The flag carries the press over.
                isAttacking = true;
            }
        }


        //Spells

        if (Input.GetKeyDown(KeyCode.Mouse2) && !isBetaeupt)
        {
            GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>().doSpellSelected();
            UpdateView();
        }

        // Key i in Keycodes casts spell slot i+1, so the first key maps to slot 1.
        for (int i = 0; i < InventorySys.Keycodes.Length; i++)
        {
            if (Input.GetKeyDown(InventorySys.Keycodes[i]) && !isBetaeupt)
            {
                GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>().doSpell(i+1);
                UpdateView();
            }

        }

        if (Input.GetAxis("Mouse ScrollWheel") > 0f ) // forward
        {
            InventorySys.changeSelectedSpell(1);
        }
        else if (Input.GetAxis("Mouse ScrollWheel") < 0f ) // backwards
        {
            InventorySys.changeSelectedSpell(-1);
        }


        //Mana Regeneration
        if (Time.time > nextActionTime)
        {
            // Adding the period instead of restarting from Time.time keeps ticks on a fixed grid.
            // After a long frame, one tick runs per frame until nextActionTime catches up.
            nextActionTime += periodOfManaReg;
            if(Mana < maxMana)
            {
                Mana += manaReg;
                UpdateView();
            }
        }
        //Ausdauer Regeneration
        if (Time.time > nextActionTimeAusdauer)
        {
            nextActionTimeAusdauer += periodOfAusdauerReg;
            if (Ausdauer < maxAusdauer)
            {
                Ausdauer += AusduaerReg;
                UpdateView();
            }
        }
    }

    void FixedUpdate()
    {
        // Bewegung
        float moveHorizontal = Input.GetAxis("Horizontal");
        
        // Position is moved directly, not through rb2d, by axis value times speed on every physics
        // step. With speed 10 and a full axis, that is 10 units per step.
        Vector3 movement = new Vector3(Input.GetAxis("Horizontal"),Input.GetAxis("Vertical"),0);

        transform.position = transform.position + movement * speed;

        //position
        if(transform.position != altSpielerposition)
        {
            lookingDirection = new Vector3(0f, 0f, 0f);
            if (mouseWorldPosition.x > transform.position.x)
            {
                lookingDirection.x = 1f;
            }
            else if (mouseWorldPosition.x < transform.position.x)
            {
                lookingDirection.x = -1f;
            }
            if (mouseWorldPosition.y > transform.position.x)
            {
                lookingDirection.y = 1f;
            }
            else if (mouseWorldPosition.y < transform.position.x)
            {
                lookingDirection.y = -1f;
            }
        }

        // lookingDirection ends up as the spawn point's right vector, the unit vector toward the
        // mouse set in Update.
        lookingDirection = spawnPoint.transform.right;

        altSpielerposition = transform.position;

        // Bewegungsrichtung

        isGrounded = (Physics2D.OverlapCircle(groundCheck.position, 0.15f, whatIsGround) != null);

        // With lookingRight false, pressing left flips and sets it true. The flag then stops
        // further flips until the input turns right.
        if (moveHorizontal < 0 && !lookingRight || moveHorizontal > 0 && lookingRight)
        {
            Flip();
        }

        //besprung
        if (jump)
        {
            rb2d.AddForce(Vector3.up * jumpforce);
            Ausdauer -= 10;
            UpdateView();
            jump = false;
        }
        //Nahkampf Angriff

        if(isAttacking && Weapon != null && Ausdauer > 0 && kannAngreifen)
        {
            kannAngreifen = false;
            // Invoke calls endKannAngreifen by its name string, so renaming that method stops the
            // cooldown from ending without any compile error.
            Invoke("endKannAngreifen", waffenAttackSpeed);

            Weapon.gameObject.GetComponent<WaffenStats>().WaffenNormalAngriff(lookingRight, lookingDirection);

            anim.SetTrigger("Attack");

            isAttacking = false;
            UpdateView();
            Debug.Log("Hat angegriffen");

            // Calls HaltbarkeitVerringernFürWaffeHaupthand(1) once for every attack that goes
            // through.
            GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>().HaltbarkeitVerringernFürWaffeHaupthand(1);
        }

        // Block and attack share kannAngreifen, so a block also starts the weapon's attack
        // cooldown. isBlocking is reset 0.1 s later through doIsBlockingfalse.
        if (isBlockable && kannAngreifen)
        {
            kannAngreifen = false;
            Invoke("endKannAngreifen", waffenAttackSpeed);
            isBlockable = false;
            isBlocking = true;

            anim.SetTrigger("Block");
            Ausdauer -= 10;
            UpdateView();

            Debug.Log("block mega meow 23");

            Invoke("doIsBlockingfalse",0.1f);
        }
    }

    void endKannAngreifen()
    {
        kannAngreifen = true;
    }
    void doIsBlockingfalse() 
    {
        isBlocking = false;
    }

    public void Flip()
    {
        lookingRight = !lookingRight;

        Vector3 theScale = transform.localScale;
        // Negating the x scale mirrors the object together with all its children.
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    private void UpdateView()
    {
        // Fill is the current share of the maximum: 50 of 100 mana fills the bar to 0.5.
        ManaGui.fillAmount = Mana / maxMana;
        ManaText.text = "(" + Mana + "/" + maxMana + ")";
        AusdauerGui.fillAmount = Ausdauer / maxAusdauer;
    }

    public void addMana(float extraMana)
    {
        Mana += extraMana;
        // Capped at maxMana: 95 plus 10 with a maximum of 100 gives 100.
        Mana = Mathf.Min(Mana, maxMana);
        UpdateView();
    }

    private float prozMaxManaBonus = 0;
    public void addmaxMana(float zustätzlichesMana)
    {
        // The old percent bonus is taken off first, so it never compounds. With base 100 and
        // ProzMaxMana 5, adding 20 gives 120 plus 6 = 126, and a later call adding 0 gives 126
        // again.
        maxMana -= prozMaxManaBonus;
        maxMana += zustätzlichesMana;
        prozMaxManaBonus = maxMana / 100 * ProzMaxMana;
        maxMana += prozMaxManaBonus;
        UpdateView();
    }

    //Ausdauer

    public void addAusdauer(float extraAusdauer)
    {
        Ausdauer += extraAusdauer;
        Ausdauer = Mathf.Min(Ausdauer, maxAusdauer);
        UpdateView();
    }

    private float prozMaxAusdauerBonus = 0;
    public void addMaxAusdauer(float zusätzlicheAusdauer)
    {
        // Same bookkeeping as addmaxMana, using ProzMaxAusdauer and its own stored bonus.
        maxAusdauer -= prozMaxAusdauerBonus;
        maxAusdauer += zusätzlicheAusdauer;
        prozMaxAusdauerBonus = maxAusdauer / 100 * ProzMaxAusdauer;
        maxAusdauer += prozMaxAusdauerBonus;
        UpdateView();
    }





    // Kollision mit Items
    public void ItemCollideMitSpieler(GameObject hit)
    {
        // Items go to the InventorySystem on the object assigned in the Inspector, not to the one
        // found by tag in Start.
        this.InventorySystem.GetComponent<InventorySystem>().AddItem(hit);
    }

    public void Waffeändern(GameObject neueWaffe)
    {
        // Unequipping calls into the current Weapon, so one must be equipped. The stats fall back
        // to bare values, while waffenStatsSchadensart keeps the last weapon's type.
        if(neueWaffe == null)
        {
            Weapon.GetComponent<WaffenStats>().WaffeNichtmehrAusgerüstet();
            Destroy(WeaponBild);
            Debug.Log("Waffe wurde zerstört");
            Weapon = null;
            waffenStatsDamage = 1f;
            waffenZeitReichweite = 0.06f;
            waffenAttackSpeed = 0.1f;
        }
        else
        {
            Debug.Log("Waffe gewechselt");
            Weapon = neueWaffe;
            // The shown image comes from the weapon's HeilungObjekte component, so a weapon needs
            // both that component and WaffenStats.
            WeaponBild = neueWaffe.GetComponent<HeilungObjekte>().BildFürSpieler;
            WeaponBild = Instantiate(WeaponBild, Waffenrooter.transform.position, Quaternion.identity);
            WeaponBild.transform.SetParent(Waffenrooter.transform);
            if (lookingRight)
            {
                // The 180 degree Y turn happens only at equip time, and only when lookingRight is
                // set.
                WeaponBild.transform.Rotate(new Vector3(0, 180, 0));
            }
            waffenStatsDamage = Weapon.GetComponent<WaffenStats>().damage;
            waffenStatsSchadensart = Weapon.GetComponent<WaffenStats>().WaffenSchadensart;
            waffenZeitReichweite = Weapon.GetComponent<WaffenStats>().WaffenZeitReichweite;
            waffenAttackSpeed = Weapon.GetComponent<WaffenStats>().WaffenAttackSpeed;

            Weapon.GetComponent<WaffenStats>().WaffeInit();
        }


    }




    /// <summary>
    /// Position from the previous FixedUpdate, compared with the current one to detect movement.
    /// </summary>
    private Vector3 altSpielerposition;
}
