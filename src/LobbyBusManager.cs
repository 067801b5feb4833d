/*
 * Drives the bus customisation lobby. On enable it applies the saved livery and accessories, picks
 * the deck body, then, the first time, spawns one button per item in each category. Clicking a
 * button calls the matching Choose method, which previews the item on the model and saves it only
 * if it is free or unlocked; otherwise it shows that category's buy panel. The click handler then
 * records the item in activeItemID. Buy methods spend money, save the unlock flag under a per-item
 * key, clear the button's lock and re-run Choose with activeItemID, so a purchase always applies
 * to the last clicked item. Static properties expose per-item unlock flags through the single live
 * instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
public class LobbyBusManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the most recent instance. Every static property below dereferences it, so
	/// they need an instance that has already awoken.
	/// </summary>
	static LobbyBusManager _Instance;

	public AccesoryButton liveryBtnPrefab;
	public AccesoryButton velgBtnPrefab;
	public AccesoryButton klaksonBtnPrefab;
	public AccesoryButton teloletBtnPrefab;
	public AccesoryButton bumperPrefab;
	public AccesoryButton stroboBtnPrefab;

	public Transform liveryList;
	public Transform velgList;
	public Transform klaksonList;
	public Transform teloletList;
	public Transform fBumperList;
	public Transform rBumperList;
	public Transform stroboList;
	
	public RectTransform liveryOutline;
	public RectTransform velgOutline;
	public RectTransform klaksonOutline;
	public RectTransform teloletOutline;
	public RectTransform fBumpOutline;
	public RectTransform rBumpOutline;
	public RectTransform stroboOutline;

	public GameObject stroboObject;

	public GameObject sddLockedGO;
	public GameObject sddBuyGO;
	public GameObject liveryBuyGO;
	public GameObject velgBuyGo;
	public GameObject fBumperBuyGO;
	public GameObject rBumperBuyGO;
	public GameObject klaksonBuyGO;
	public GameObject teloletBuyGO;
	public GameObject stroboBuyGO;
	public GameObject teloletSetGO;

	public GameObject teloletIndex1;
	public GameObject teloletIndex2;

	/// <summary>
	/// Single-deck body, kept active exactly when double-deck is not chosen.
	/// </summary>
	public GameObject bodySHD;

	public Material liveryMat;
	public Material kacaMat;
	public Material velgMat;

	public Texture[] livery;
	/// <summary>
	/// One wheel texture offset per wheel style. Its length is the number of wheel styles, and
	/// velgSprite must have at least as many entries for the button icons.
	/// </summary>
	public Vector2[] velgOffset;
	public Sprite[] velgSprite;
	public Mesh[] bumperFront;
	public Mesh[] bumperRear;
	public MeshFilter frontBumper;
	public MeshFilter rearBumper;
	
	public int klaksonsCount;
	public int teloletsCount;
	public int stroboCount;

	public OutlineElement shdButton;
	public OutlineElement sddButton;

	/// <summary>
	/// Button lists fill in spawn order. For livery, wheels, horns and musical horns the list index
	/// equals the item id. Bumper and strobe lists start with the None button, so item id n sits at
	/// index n + 1.
	/// </summary>
	public List<AccesoryButton> liveryBtns;
	public List<AccesoryButton> velgBtns;
	public List<AccesoryButton> klaksonBtns;
	public List<AccesoryButton> teloletBtns;
	public List<AccesoryButton> fBumpBtns;
	public List<AccesoryButton> rBumpBtns;
	public List<AccesoryButton> stroboBtns;
	/// <summary>
	/// Id of the last clicked item in whichever category was clicked last. It is shared by all
	/// categories, so each Buy method assumes the latest click was in its own category. It holds -1
	/// after a None button is clicked.
	/// </summary>
	int activeItemID;

	// Status
	public TextMeshProUGUI unlockedBus;
	public TextMeshProUGUI unlockedTelolet;
	public GameObject shdInfo;
	public GameObject shdBInfo;
	public GameObject sddInfo;
	public GameObject shdTicket;
	public GameObject sddTicket;
	public GameObject buttonSHDUpgrade;
	
	public StroboController stroboController;

    #region Informations
    /// <summary>
    /// Returns one flag per livery, 1 for unlocked and 0 for locked, with livery 0 always reported
    /// as 1 without reading the save. Example with four textures and only livery 2 bought: [1, 0,
    /// 1, 0].
    /// </summary>
    public static List<int> Liveries
	{
		get
		{
			List<int> l = new List<int>();
			l.Add(1);
			for (int i = 1; i<_Instance.livery.Length; i++)
			{
				l.Add(EasySaveManager.IsLiveryUnlocked(i)? 1 : 0);
			}
			return l;
		}
	}
	/// <summary>
	/// Every strobe including index 0 is read from the save, and the None choice has no entry.
	/// </summary>
	public static List<int> Strobo
	{
		get
		{
			List<int> l = new List<int>();
			for (int i = 0; i < _Instance.stroboCount; i++)
			{
				l.Add(EasySaveManager.IsStroboUnlocked(i) ? 1 : 0);
			}
			return l;
		}
	}
	/// <summary>
	/// Horn 0 is fixed at 1 and the rest read saved flags, giving klaksonsCount entries.
	/// </summary>
	public static List<int> Klakson
	{
		get
		{
			List<int> l = new List<int>();
			l.Add(1);
			for (int i = 1; i<_Instance.klaksonsCount; i++)
			{
				l.Add(EasySaveManager.IsKlaksonUnlocked(i)? 1 : 0);
			}
			return l;
		}
	}
	/// <summary>
	/// The first two musical horns are free, so both flags are fixed at 1 and saved flags are read
	/// from index 2 on.
	/// </summary>
	public static List<int> Telolet
	{
		get
		{
			List<int> l = new List<int>();
			l.Add(1);
			l.Add(1);
			for (int i = 2; i<_Instance.teloletsCount; i++)
			{
				l.Add(EasySaveManager.IsTeloletUnlocked(i)? 1 : 0);
			}
			return l;
		}
	}
	public static List<int> Velgs
	{
		get
		{
			List<int> l = new List<int>();
			l.Add(1);
			for (int i = 1; i<_Instance.velgOffset.Length; i++)
			{
				l.Add(EasySaveManager.IsVelgUnlocked(i)? 1 : 0);
			}
			return l;
		}
	}
	
	/// <summary>
	/// Every bumper, index 0 included, is read from the save. The None choice (-1) has no entry, so
	/// list index equals bumper id.
	/// </summary>
	public static List<int> FrontBumpers
	{
		get
		{
			List<int> l = new List<int>();
			for (int i = 0; i < _Instance.bumperFront.Length; i++)
			{
				l.Add(EasySaveManager.IsFBumperUnlocked(i) ? 1 : 0);
			}
			return l;
		}
	}
	public static List<int> RearBumpers
	{
		get
		{
			List<int> l = new List<int>();
			for (int i = 0; i < _Instance.bumperRear.Length; i++)
			{
				l.Add(EasySaveManager.IsRBumperUnlocked(i) ? 1 : 0);
			}
			return l;
		}
	}
	
	#endregion

	void Awake ()
	{
		_Instance = this;
	}

	/// <summary>
	/// The saved livery goes through ChooseLivery, which re-saves it and sets the livery buy panel.
	/// Double-deck is shown only when it is both selected and unlocked; otherwise single-deck is
	/// forced, which also writes IsSDD as false. The Populate calls run last, on the first enable
	/// only, and each spawns and appends a set of buttons to its list.
	/// </summary>
	void OnEnable()
	{
		ChooseLivery(EasySaveManager.Livery);
		ResetAccesories();
		
		if (EasySaveManager.IsSDD && EasySaveManager.SDD_Unlocked)
			SetSDD(true);
		else
			SetSDD(false);
		
		if (liveryBtns.Count > 0)
			return;
		PopulateLivery();
		PopulateVelg();
		PopulateKlakson();
		PopulateTelolet();
		PopulateFrontBumper();
		PopulateRearBumper();
		PopulateStrobo();
	}
	
	#region Livery
	public void PopulateLivery()
	{
		int il = EasySaveManager.Livery;
		for (int i = 0; i < livery.Length; i++)
		{
			// Copy of the loop variable so each click listener keeps its own id. A for-loop
			// variable is shared by all closures, so capturing i directly would give every button
			// the final value.
			int q = i;
			AccesoryButton p = liveryBtnPrefab.Spawn();
			p.transform.SetParent(liveryList, false);
			p.transform.localScale = Vector3.one;
			// The number is one-based with two digits, so index 0 is labelled Livery above 01.
			p.label.text = "Livery\n" + (i+1).ToString("00");
			p.outlineElement.outline = liveryOutline;
			p.outlineElement.group = eGroupOutline.LIVERY;
			p.outlineElement.id = q;
			
			liveryBtns.Add(p);

			// Livery 0 never shows a lock, matching the fixed 1 in Liveries.
			if (q == 0 || EasySaveManager.IsLiveryUnlocked(q))
			{
				p.lockGO.SetActive(false);
			}

			if (q == il)
			{
				p.outlineElement.SetActive();
			}

			p.btn.onClick.AddListener(delegate
			{
				ChooseLivery(q);
			    activeItemID = q;
			});
		}
	}


	
	/// <summary>
	/// Restores both materials to the saved livery, undoing a preview of a locked livery that
	/// ChooseLivery applied without saving.
	/// </summary>
	public void ResetLivery()
	{
		liveryMat.mainTexture = livery[EasySaveManager.Livery];
		kacaMat.mainTexture = livery[EasySaveManager.Livery];
	}
	public void UpdateUnlockedBusLabel()
	{
		// Starts at 1 to count the free livery 0. Example: five liveries with indices 1 and 3
		// unlocked gives 3/5.
		int unlockedBus = 1;
		for (int i = 1; i<livery.Length; i++)
		{
			if (EasySaveManager.IsLiveryUnlocked(i))
				unlockedBus++;
		}

		this.unlockedBus.text = unlockedBus + "/" + livery.Length;
	}
	
	public void UpdateUnlockedTeloletLabel()
	{
		// Starts at 2 to count the free musical horns 0 and 1, adding each later one whose saved
		// flag is set, so the label reads like 3/8.
		int unlockedTelolet = 2;
		for (int i = 2; i<teloletsCount; i++)
		{
			if (EasySaveManager.IsTeloletUnlocked(i))
				unlockedTelolet++;
		}

		this.unlockedTelolet.text = unlockedTelolet + "/" + teloletsCount;
	}
	
	/// <summary>
	/// The texture is previewed on both materials regardless of lock state. The choice is written
	/// to the buslivery key only when the livery is free or unlocked, so a locked pick leaves the
	/// saved livery unchanged and shows the buy panel.
	/// </summary>
	public void ChooseLivery(int id)
	{
		liveryMat.mainTexture = livery[id];
		kacaMat.mainTexture = livery[id];
		if (id == 0 || EasySaveManager.IsLiveryUnlocked(id))
		{
			ES2.Save(id, "buslivery");
			liveryBuyGO.SetActive(false);
		}
		else
		{
			liveryBuyGO.SetActive(true);
		}
	}
	public void BuyLivery()
	{
		// UseMoney's result gates everything, so on false nothing is saved or unlocked. On success
		// the flag is saved under livery- plus the id before ChooseLivery re-checks the unlock
		// state.
		if (MoneyManager.UseMoney(LobbyManager.liveryPrice))
		{
			liveryBtns[this.activeItemID].lockGO.SetActive(false);
			ES2.Save(true, "livery-" + this.activeItemID);
			ChooseLivery(this.activeItemID);
			// Each livery purchase advances two Google Play Games achievements by one step.
			VeltaRo.GooglePlayGameServices.IncrementAchievement("YOUR_ACHIEVEMENT_ID_1", 1);
			VeltaRo.GooglePlayGameServices.IncrementAchievement("YOUR_ACHIEVEMENT_ID_2", 1); 
		}
	}
	#endregion

	#region Velg
	
	/// <summary>
	/// Reapplies the saved wheel, strobe and bumper choices to the model and hides their buy
	/// panels. A saved value below 0 means none and hides the strobe or bumper object. Horn and
	/// livery are not touched here.
	/// </summary>
	public void ResetAccesories()
	{
		velgMat.mainTextureOffset = velgOffset[EasySaveManager.Velg];
		
		// strobo
			stroboObject.SetActive(false);
			
			// The strobe object is switched off first and only turned back on for a saved
			// variation of 0 or above.
			if ( EasySaveManager.USED_STROBO >= 0 ){
				stroboObject.SetActive(true);
				stroboController.SetVariation(EasySaveManager.USED_STROBO);
			}
			
			stroboBuyGO.SetActive(false);

			// front bumper
			if (EasySaveManager.FRONT_BUMPER >= 0)
			{
				frontBumper.mesh = bumperFront[EasySaveManager.FRONT_BUMPER];
				frontBumper.gameObject.SetActive(true);
			}
			else
			{
				frontBumper.gameObject.SetActive(false);
			}
			fBumperBuyGO.SetActive(false);

			// rear bumper
			if (EasySaveManager.REAR_BUMPER >= 0)
			{
				rearBumper.mesh = bumperRear[EasySaveManager.REAR_BUMPER];
				rearBumper.gameObject.SetActive(true);
			}
			else
			{
				rearBumper.gameObject.SetActive(false);
			}
			rBumperBuyGO.SetActive(false);
	}
	
	public void PopulateVelg()
	{
		int iv = EasySaveManager.Velg;
		for (int i = 0; i < velgOffset.Length; i++)
		{
			int q = i;
			AccesoryButton p = velgBtnPrefab.Spawn();
			p.transform.SetParent(velgList, false);
			p.transform.localScale = Vector3.one;
			// velgSprite is indexed with the same id as velgOffset, so it must be at least as
			// long.
			p.img.sprite = velgSprite[i];
			p.outlineElement.outline = velgOutline;
			p.outlineElement.group = eGroupOutline.VELG;
			p.outlineElement.id = q;

			velgBtns.Add(p);

			if (q == 0 || EasySaveManager.IsVelgUnlocked(q))
			{
				p.lockGO.SetActive(false);
			}

			if (q == iv)
			{
				p.outlineElement.SetActive();
			}

			p.btn.onClick.AddListener(delegate
			{
				ChooseVelg(q);
				activeItemID = q;
			});
		}
	}
	
	/// <summary>
	/// Previews the wheel by shifting the shared wheel material's texture offset. It saves to the
	/// velg key only if the wheel is free or unlocked; otherwise it shows the wheel buy panel.
	/// </summary>
	public void ChooseVelg(int id)
	{
		velgMat.mainTextureOffset = velgOffset[id];

		if (id == 0 || EasySaveManager.IsVelgUnlocked(id))
		{
			ES2.Save(id, "velg");
			velgBuyGo.SetActive(false);
		}
		else
		{
			velgBuyGo.SetActive(true);
		}
	}
	public void BuyVelg()
	{
		if (MoneyManager.UseMoney(LobbyManager.velgPrice))
		{
			velgBtns[this.activeItemID].lockGO.SetActive(false);
			ES2.Save(true, "velg-" + this.activeItemID);
			ChooseVelg(this.activeItemID);
			VeltaRo.GooglePlayGameServices.IncrementAchievement("YOUR_ACHIEVEMENT_ID_3", 1);
			VeltaRo.GooglePlayGameServices.IncrementAchievement("YOUR_ACHIEVEMENT_ID_4", 1);
		}
	}
	# endregion

	#region Klakson
    
	private void PopulateKlakson()
	{
		int ik = EasySaveManager.Klakson;
		for (int i = 0; i < klaksonsCount; i++)
		{
			int q = i;
			AccesoryButton p = klaksonBtnPrefab.Spawn();
			p.transform.SetParent(klaksonList, false);
			// N0 formatting of the one-based number gives plain labels such as 1, 2, 3.
			p.label.text = (i+1).ToString("N0");
			p.transform.localScale = Vector3.one;
			p.outlineElement.outline = klaksonOutline;
			p.outlineElement.group = eGroupOutline.KLAKSON;
			p.outlineElement.id = q;

			klaksonBtns.Add(p);
			if (q == 0 || EasySaveManager.IsKlaksonUnlocked(q))
			{
				p.lockGO.SetActive(false);
			}

			if (q == ik)
			{
				p.outlineElement.SetActive();
			}

			p.btn.onClick.AddListener(delegate
			{
				ChooseKlakson(q);
				activeItemID = q;
			});
		}
	}
	/// <summary>
	/// Stopping both the horn and musical horn categories leaves only the new sample playing. Clip
	/// names are one-based, so id 0 plays Klakson-1. The buy panel is moved onto the clicked
	/// button.
	/// </summary>
	private void ChooseKlakson(int id)
	{
		AudioController.StopCategory("Klakson");
		AudioController.StopCategory("Telolet");
		AudioController.Play("Klakson-" + (id + 1));
		if (id == 0 || EasySaveManager.IsKlaksonUnlocked(id))
		{
			ES2.Save(id, "klakson");
			klaksonBuyGO.SetActive(false);
		}
		else
		{
			klaksonBuyGO.transform.position = klaksonBtns[id].transform.position;
			klaksonBuyGO.SetActive(true);
		}
	}
	public void BuyKlakson()
	{
		if (MoneyManager.UseMoney(LobbyManager.klaksonPrice))
		{
			klaksonBtns[activeItemID].lockGO.SetActive(false);
			ES2.Save(true, "klakson-" + this.activeItemID);
			ChooseKlakson(this.activeItemID);
		}
	}
	
	#endregion

	#region Telolet
	private void PopulateTelolet()
	{
		// Two musical horn slots, A and B. The markers teloletIndex1 and teloletIndex2 are
		// reparented onto the buttons holding those slots.
		int it1 = EasySaveManager.TeloletA;
		int it2 = EasySaveManager.TeloletB;
		for (int i = 0; i < teloletsCount; i++)
		{
			int v = i;
			AccesoryButton p = teloletBtnPrefab.Spawn();
			p.transform.SetParent(teloletList, false);
			p.label.text = (i+1).ToString("N0");
			p.transform.localScale = Vector3.one;
			p.outlineElement.outline = teloletOutline;
			p.outlineElement.group = eGroupOutline.TELOLET;
			p.outlineElement.id = v;

			teloletBtns.Add(p);
			if (v <= 1 || EasySaveManager.IsTeloletUnlocked(v))
			{
				p.lockGO.SetActive(false);
			}

			if (v == it1)
			{
				Debug.Log("Telolet 1: " + v);
				teloletIndex1.transform.position = p.transform.position;
				// The position is copied first and the parent is set with worldPositionStays true,
				// so the marker sits on the button and moves with it.
				teloletIndex1.transform.SetParent(p.transform, true);
			}
			else if(v == it2)
			{
				Debug.Log("Telolet 2: " + v);
				teloletIndex2.transform.position = p.transform.position;
				teloletIndex2.transform.SetParent(p.transform, true);
			}
			

			p.btn.onClick.AddListener(delegate
			{
				ChooseTelolet(v);
				activeItemID = v;
			});
		}
		// The selection outline is hidden because the slot markers show the chosen musical horns
		// instead.
		teloletOutline.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Nothing is saved here. An unlocked musical horn in neither slot shows the set prompt at its
	/// button. A locked one shows the buy prompt there instead and hides the set prompt.
	/// </summary>
	private void ChooseTelolet(int id)
	{
		AudioController.StopCategory("Telolet");
		AudioController.StopCategory("Klakson");
		AudioController.Play("Telolet-" + (id + 1));
		if (id <= 1 || EasySaveManager.IsTeloletUnlocked(id))
		{
			if (id == EasySaveManager.TeloletA || id == EasySaveManager.TeloletB)
			{
				teloletSetGO.SetActive(false);
			}
			else
			{
				teloletSetGO.transform.position = teloletBtns[id].transform.position;
				teloletSetGO.SetActive(true);
			}
			teloletBuyGO.SetActive(false);
		}
		else
		{
			teloletBuyGO.transform.position = teloletBtns[id].transform.position;
			teloletSetGO.SetActive(false);
			teloletBuyGO.SetActive(true);
		}
	}
	/// <summary>
	/// Assigns the last clicked musical horn to slot A when id is 1 and to slot B for any other
	/// value, writing it to EasySaveManager. The matching marker is reparented to the buy panel's
	/// parent and placed at that button's world position.
	/// </summary>
	public void SetTelolet(int id)
	{
		if (id == 1)
		{
			teloletIndex1.transform.SetParent(teloletBuyGO.transform.parent);
			teloletIndex1.transform.position = teloletBtns[activeItemID].transform.position;
			EasySaveManager.TeloletA = activeItemID;
		}
		else
		{
			teloletIndex2.transform.SetParent(teloletBuyGO.transform.parent);
			teloletIndex2.transform.position = teloletBtns[activeItemID].transform.position;
			EasySaveManager.TeloletB = activeItemID;
		}
		teloletSetGO.SetActive(false);
	}
	public void BuyTelolet()
	{
		// On success the button is unlocked and ChooseTelolet re-runs, so the set prompt can
		// appear for the newly bought musical horn.
		if (MoneyManager.UseMoney(LobbyManager.klaksonPrice))
		{
			teloletBtns[activeItemID].lockGO.SetActive(false);
			ES2.Save(true, "telolet-" + this.activeItemID);
			ChooseTelolet(this.activeItemID);
			VeltaRo.GooglePlayGameServices.IncrementAchievement("YOUR_ACHIEVEMENT_ID_5", 1);
		}
	}
	#endregion
	
	#region SDD
	
	/// <summary>
	/// Records the deck choice and switches the info panels, tickets and body. Double-deck hides
	/// the single-deck body and leaves the buy prompt to ChooseSDD. Single-deck hides the
	/// double-deck buy prompt and shows either the upgrade button or the upgraded info, depending
	/// on SHD_Upgraded.
	/// </summary>
	public void SetSDD(bool b)
	{
		EasySaveManager.IsSDD = b;
		if (b)
		{
			sddButton.SetActive();
			sddInfo.SetActive(true);
			sddTicket.SetActive(true);
			shdInfo.SetActive(false);
			shdBInfo.SetActive(false);
			shdTicket.SetActive(false);
			ChooseSDD();
			buttonSHDUpgrade.SetActive(false);
		}
		else
		{
			shdButton.SetActive();
			sddBuyGO.SetActive(false);
			sddInfo.SetActive(false);
			sddTicket.SetActive(false);
			if (!EasySaveManager.SHD_Upgraded)
			{
				shdInfo.SetActive(true);
				shdBInfo.SetActive(false);
				buttonSHDUpgrade.SetActive(true);
			}
			else
			{
				shdInfo.SetActive(false);
				shdBInfo.SetActive(true);
				buttonSHDUpgrade.SetActive(false);
			}
			shdTicket.SetActive(true);
		}
		bodySHD.SetActive(!b);
	}
	
	public void PopulateFrontBumper()
	{
		// index -1 fungsi nya untuk mem-validasi dirinya saat aktif "None"
		int i1 = EasySaveManager.FRONT_BUMPER;
		// The loop starts at -1 to create the None button first, so list position is id + 1. -1 is
		// never locked and is saved as-is to mean no bumper.
		for (int i = -1; i < bumperFront.Length; i++)
		{
			int id = i;
			AccesoryButton ab = bumperPrefab.Spawn();
			ab.transform.SetParent(fBumperList, false);
			ab.transform.localScale = Vector3.one;
			
			if (i < 0)
			{
				ab.label.text = "None";
				ab.meshFilter.gameObject.SetActive(false);				
			}
			else
			{
				ab.meshFilter.mesh = bumperFront[i];
				ab.label.gameObject.SetActive(false);
			}
			ab.outlineElement.outline = fBumpOutline;
			ab.outlineElement.group = eGroupOutline.FBUMPER;
			ab.outlineElement.id = id;
			
			fBumpBtns.Add(ab);
			if (id < 0 || EasySaveManager.IsFBumperUnlocked(id))
			{
				ab.lockGO.SetActive(false);
			}

			if (id == i1)
			{
				ab.outlineElement.SetActive();
			}
			
			ab.btn.onClick.AddListener(delegate
			{
				ChooseFBumper(id);
				activeItemID = id;
			});
		}
	}
	/// <summary>
	/// Ids below 0 hide the bumper object instead of indexing bumperFront. It saves for None or an
	/// unlocked bumper; otherwise the buy panel appears.
	/// </summary>
	public void ChooseFBumper(int id)
	{
		if (id >= 0)
		{
			frontBumper.mesh = bumperFront[id];
			frontBumper.gameObject.SetActive(true);
		}
		else
		{
			frontBumper.gameObject.SetActive(false);
		}
		
		if (id < 0 || EasySaveManager.IsFBumperUnlocked(id))
		{
			ES2.Save(id, "fBumper");
			fBumperBuyGO.SetActive(false);
		}
		else
		{
			fBumperBuyGO.SetActive(true);
		}
	}
	public void BuyFBumper()
	{
		if (MoneyManager.UseMoney(LobbyManager.bumperPrice))
		{
			// Offset by one because fBumpBtns[0] is the None button, so buying bumper 2 clears the
			// lock on fBumpBtns[3].
			fBumpBtns[(this.activeItemID+1)].lockGO.SetActive(false);
			ES2.Save(true, "fBumper-" + this.activeItemID);
			ChooseFBumper(this.activeItemID);

			// Bumper purchases advance the same two achievements as wheel purchases.
			VeltaRo.GooglePlayGameServices.IncrementAchievement("YOUR_ACHIEVEMENT_ID_3", 1);
			VeltaRo.GooglePlayGameServices.IncrementAchievement("YOUR_ACHIEVEMENT_ID_4", 1);
		}
	}
	
	
	public void PopulateRearBumper()
	{
		// index -1 fungsi nya untuk mem-validasi dirinya saat aktif "None"
		int i1 = EasySaveManager.REAR_BUMPER;
		// Same layout as the front list, with None at position 0 and bumper n at n + 1.
		for (int i = -1; i < bumperRear.Length; i++)
		{
			int id = i;
			AccesoryButton ab = bumperPrefab.Spawn();
			ab.transform.SetParent(rBumperList, false);
			ab.transform.localScale = Vector3.one;

			if (i == -1)
			{
				ab.label.text = "None";
				ab.meshFilter.gameObject.SetActive(false);
			}
			else
			{
				ab.meshFilter.mesh = bumperRear[i];
				ab.label.gameObject.SetActive(false);
			}
			
			ab.outlineElement.outline = rBumpOutline;
			ab.outlineElement.group = eGroupOutline.RBUMPER;
			ab.outlineElement.id = id;
			rBumpBtns.Add(ab);
			if (id < 0 || EasySaveManager.IsRBumperUnlocked(id))
			{
				ab.lockGO.SetActive(false);
			}

			if (id == i1)
			{
				ab.outlineElement.SetActive();
			}

			ab.btn.onClick.AddListener(delegate
			{
				ChooseRBumper(id);
				activeItemID = id;
			});
		}
	}
	public void ChooseRBumper(int id)
	{
		
		if (id >= 0)
		{
			rearBumper.mesh = bumperRear[id];
			rearBumper.gameObject.SetActive(true);
		}
		else
		{
			rearBumper.gameObject.SetActive(false);
		}
		
		if (id < 0 || EasySaveManager.IsRBumperUnlocked(id))
		{
			ES2.Save(id, "rBumper");
			rBumperBuyGO.SetActive(false);
		}
		else
		{
			rBumperBuyGO.SetActive(true);
		}
	}
	public void BuyRBumper()
	{
		if (MoneyManager.UseMoney(LobbyManager.bumperPrice))
		{
			// Same +1 offset, so rear bumper 0 is rBumpBtns[1].
			rBumpBtns[(this.activeItemID+1)].lockGO.SetActive(false);
			ES2.Save(true, "rBumper-" + this.activeItemID);
			ChooseRBumper(this.activeItemID);
			VeltaRo.GooglePlayGameServices.IncrementAchievement("YOUR_ACHIEVEMENT_ID_3", 1);
			VeltaRo.GooglePlayGameServices.IncrementAchievement("YOUR_ACHIEVEMENT_ID_4", 1);
		}
	}
	
	/// <summary>
	/// CheckSDDLocked and ChooseSDD run even when payment fails, so the lock overlay and buy prompt
	/// always reflect the saved unlock flag.
	/// </summary>
	public void BuySDD()
	{
		if (MoneyManager.UseMoney(LobbyManager.sddPrice))
		{
			ES2.Save(true, "sddunlocked");
		}

		CheckSDDLocked();
		ChooseSDD();
	}
	/// <summary>
	/// When double-deck is unlocked, hides the lock overlay and reapplies the current deck choice
	/// through SetSDD.
	/// </summary>
	public void CheckSDDLocked()
	{
		if (EasySaveManager.SDD_Unlocked)
		{
			sddLockedGO.SetActive(false);
			SetSDD(EasySaveManager.IsSDD);
		}
		else
		{
			sddLockedGO.SetActive(true);
		}
	}
	/// <summary>
	/// Falls back to the single-deck body when double-deck is not unlocked, so a previewed but
	/// unbought double-deck is not kept. The buy prompt is hidden in either case.
	/// </summary>
	public void ResetSDD()
	{
		if (!EasySaveManager.SDD_Unlocked)
		{
			EasySaveManager.IsSDD = false;
			shdButton.SetActive();
			bodySHD.SetActive(true);
		}
		
		sddBuyGO.SetActive(false);
	}
	public void ChooseSDD()
	{
		if (EasySaveManager.SDD_Unlocked)
		{
			sddBuyGO.SetActive(false);
		}
		else
		{
			sddBuyGO.SetActive(true);
		}
	}
	/// <summary>
	/// After a successful payment the flag is saved, and SetSDD re-runs with the current choice to
	/// refresh the single-deck panels and upgrade button.
	/// </summary>
	public void UpgradeSHD()
	{
		if (MoneyManager.UseMoney(LobbyManager.upgradeSHD))
		{
			ES2.Save(true, "shdupgraded");
			SetSDD(EasySaveManager.IsSDD);
		}
	}
	
	#endregion

	#region Strobo
	private void PopulateStrobo()
	{
		int usedStrobo = EasySaveManager.USED_STROBO;
		// Starts at -1 for the None button, so strobe n sits at stroboBtns[n + 1].
		for (int i = -1; i < stroboCount; i++)
		{
			int q = i;
			AccesoryButton p = stroboBtnPrefab.Spawn();
			p.transform.SetParent(stroboList, false);
			p.transform.localScale = Vector3.one;
			if (i == -1)
			{
				p.label.text = "None";
			}
			else
			{
				p.label.text = "Strobo-" + (i+1);
			}
			p.outlineElement.outline = stroboOutline;
			p.outlineElement.group = eGroupOutline.STROBO;
			p.outlineElement.id = q;
			
			stroboBtns.Add(p);
			if (q < 0 || EasySaveManager.IsStroboUnlocked(q))
			{
				p.lockGO.SetActive(false);
			}

			if (q == usedStrobo)
			{
				p.outlineElement.SetActive();
			}

			p.btn.onClick.AddListener(delegate
			{
				ChooseStrobo(q);
				activeItemID = q;
			});
		}
	}
	public void BuyStrobo()
	{
		if (MoneyManager.UseMoney(LobbyManager.stroboPrice))
		{
			// For example, buying strobe 0 clears the lock on stroboBtns[1].
			stroboBtns[(this.activeItemID+1)].lockGO.SetActive(false);
			ES2.Save(true, "strobo-" + this.activeItemID);
			ChooseStrobo(this.activeItemID);
		}
	}
	/// <summary>
	/// The preview turns the strobe object on with the chosen variation for any id of 0 or above,
	/// and off for -1. USED_STROBO is updated only for None or an unlocked strobe, and that is the
	/// value ResetAccesories restores later.
	/// </summary>
	public void ChooseStrobo(int id)
	{
		stroboObject.SetActive(false);
		if ( id >= 0 ){
			stroboObject.SetActive(true);
			stroboController.SetVariation(id);
		}
		if (id < 0 || EasySaveManager.IsStroboUnlocked(id))
		{
			Debug.Log("Strobo" + id);
			EasySaveManager.USED_STROBO = id;
			stroboBuyGO.SetActive(false);
		}
		else
		{
			stroboBuyGO.SetActive(true);
		}
	}
	#endregion
}
