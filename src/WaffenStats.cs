/*
 * Holds a weapon's damage, spells and per-spell cooldowns, and connects them to the
 * InventorySystem on the object tagged canvas. Equipping registers the spells there and stops the
 * local cooldown timer. Unequipping removes them again and starts a timer that keeps counting
 * cooldowns down every RepeatTime seconds. WaffenSpells, WaffenSpellLevel, WaffenSpellAblinkzeit
 * and WaffenSpellAblinkzeit_Max are parallel lists indexed by spell.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaffenStats : MonoBehaviour 
{
	private bool Waffeausgerüstet;

	private float WaffenLevel = 1;

	public float WaffenLevelDamageMult = 0.1f;

	public SchadensartenEnum WaffenSchadensart;
	public float damage = 1; //ueberschreibt je nach Spell den Schaden

	public float StartDamage = 1;
	public float blocking = 0; //mindert schaden
	public float WaffenZeitReichweite = 0.06f;
	public float WaffenAttackSpeed = 0.01f;

	private float timer = 1f;
	public int PlusAblinkzeit = 0;
	private bool WaffeschonEinmalBenutzt = false;
	private bool WaffeerstamlAblinkzeiUpdate = false;


	public float NahkampfgeschossSpeed = 500;

	public List<Spells> WaffenSpells = new List<Spells>();
	public List<float> WaffenSpellLevel = new List<float>();
	public int startPositionInSpellListVomInventorySystem = -1;
	public List<float> WaffenSpellAblinkzeit = new List<float>();
	public List<float> WaffenSpellAblinkzeit_Max = new List<float>();
	public int SelectedSpell = 0;
	public GameObject NahkampfGeschossPrefab;
	public Transform spawnPoint;
	public float SpellAblinkzeit_1Max = 1;
	public float SpellAblinkzeit_2Max = 1;
	public float SpellAblinkzeit_3Max = 1;
	public float SpellAblinkzeit_4Max = 1;
	public float SpellAblinkzeit_1;
	public float SpellAblinkzeit_2;
	public float SpellAblinkzeit_3;
	public float SpellAblinkzeit_4;
    private float RepeatTime = 0.05f;
    private float Mana;
    private Animator anim;
    private bool lookingRight = false;
    private Vector3 lookingDirection = new Vector3();
    void Start()
    {
		// Gives every spell level 1, no remaining cooldown and a maximum of 1, keeping the
		// parallel lists the same length as WaffenSpells.
		for (int i = 0; i < WaffenSpells.Count; i++) 
		{
			WaffenSpellLevel.Add(1);
			WaffenSpellAblinkzeit.Add(0);
			WaffenSpellAblinkzeit_Max.Add(1);
		}
    }

    void Update()
    {
    }

	void UpdateAbblinkzeit()
	{
		// Cooldowns only count down here while the weapon is not equipped.
		if (!Waffeausgerüstet) 
		{
			for (int i = 0; i < WaffenSpellAblinkzeit.Count; i++) 
			{
				WaffenSpellAblinkzeit[i] = WaffenSpellAblinkzeit[i] - RepeatTime;
			}
			for (int i = 0; i < WaffenSpellAblinkzeit.Count; i++)
			{
				// Clamps at zero, so 0.03 minus 0.05 gives 0 instead of a negative cooldown.
				WaffenSpellAblinkzeit[i] = Mathf.Max(WaffenSpellAblinkzeit[i], 0);
			}
		}
	}

	public void UpdateWaffenStats()
	{
				
	}

	void AbblinkzeitView()
	{

	}

	public void WaffeInit()
	{
		Waffeausgerüstet = true;
		CancelInvoke("UpdateAbblinkzeit");

		// Cooldown maxima are reset only the first time the weapon is equipped.
		if (!WaffeschonEinmalBenutzt) 
		{
			SpellAblinkzeit_1Max = 1;
			SpellAblinkzeit_2Max = 1;
			SpellAblinkzeit_3Max = 1;
			SpellAblinkzeit_4Max = 1;

			WaffeschonEinmalBenutzt = true;
		}
		// The returned start index is kept so RemoveSpells later removes the same block of
		// WaffenSpells.Count entries.
		startPositionInSpellListVomInventorySystem = GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem> ().AddSpells (WaffenSpells, WaffenSpellAblinkzeit, WaffenSpellAblinkzeit_Max, WaffenSpellLevel);
	}

	public void WaffeNichtmehrAusgerüstet()
	{
		Waffeausgerüstet = false;
		// With zero delay, the first countdown happens right after unequipping, and then every
		// 0.05 seconds.
		InvokeRepeating("UpdateAbblinkzeit", 0, RepeatTime);
		GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem> ().RemoveSpells (startPositionInSpellListVomInventorySystem, WaffenSpells.Count, this,null);
	}

	public void setWaffenAbblinkzeiten(List<float> waffenAbblinkzeit, List<float> waffenAbblinkzeitMax)
	{
		// Both lists passed in need at least as many entries as WaffenSpellAblinkzeit.
		for (int i = 0; i < WaffenSpellAblinkzeit.Count; i++) {
			WaffenSpellAblinkzeit[i] = waffenAbblinkzeit[i];
			WaffenSpellAblinkzeit_Max[i] = waffenAbblinkzeitMax[i];
		}
	}

	public void WaffenNormalAngriff(bool lookingRight,Vector3 lookingDirection)
	{
        
		// The projectile's force is lookingDirection scaled by NahkampfgeschossSpeed, so a unit
		// direction to the right gives a push of 500 along x by default.
		Instantiate(NahkampfGeschossPrefab, spawnPoint.position, Quaternion.identity).GetComponent<Rigidbody2D>().AddForce(lookingDirection * NahkampfgeschossSpeed);

		// Each attack costs the player 10 Ausdauer.
		GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().Ausdauer = GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().Ausdauer - 10;
		Debug.Log("Hat angegriffen");
		//Loss the durability by fighting
		GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>().HaltbarkeitVerringernFürWaffeHaupthand(1);
	}

	public void SetWaffenStatsToLevel(float waffenlevel)
	{
		WaffenLevel = waffenlevel;
		// Example: StartDamage 1, level 5 and multiplier 0.1 give damage 1.5.
		damage = StartDamage + waffenlevel * WaffenLevelDamageMult;
		for (int i = 0; i < WaffenSpells.Count; i++) 
		{
			// Relies on WaffenSpellLevel already having an entry for each spell, as Start
			// provides.
			WaffenSpellLevel [i] = waffenlevel;
		}
	}
}
