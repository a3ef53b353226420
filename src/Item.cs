/*
 * A store entry whose level is stored in EncryptedPlayerPrefs under prefsName. Selecting it
 * highlights its background and pushes its title, description and price to the MenuNGUI on
 * MenuManager.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
	public string prefsName;
	public int initialCost = 50;
	public int level;
	public string title;
	public string description;

	void Awake()
	{
		init();
	}

	private MenuNGUI menu()
	{
		return GameObject.Find("MenuManager").GetComponent<MenuNGUI>();
	}

	public void init()
	{
		level = EncryptedPlayerPrefs.GetInt(prefsName, 0);
	}

	private int nextPrice()
	{
		// Level 0 pays the base cost, and each level adds three times it; e.g. 50 costs 50, 200,
		// 350, 500.
		return initialCost * (level * 3 + 1);
	}

	public bool canBeBought()
	{
		// Items under a closed store have not woken yet, so the level is read again here.
		init();
		// Levels 0 to 3 can be bought if the gems cover the price.
		return level <= 3 && nextPrice() <= menu().gemas;
	}

	void OnClick()
	{
		Select();
	}

	public void Select()
	{
		MenuNGUI m = menu();
		if (m.selectedItem)
			m.selectedItem.unSelect();
		m.selectedItem = this;
		GetComponentInChildren<UISlicedSprite>().color = Color.green;
		m.itemTitle.key = title;
		m.itemTitle.UpdateKey();
		m.itemDesc.key = description;
		m.itemDesc.UpdateKey();
		m.price.text = nextPrice() + string.Empty;
	}

	public void unSelect()
	{
		GetComponentInChildren<UISlicedSprite>().color = Color.white;
	}
}
