using UnityEngine;

public class Item : MonoBehaviour
{
	public string prefsName;
	public int initialCost = 50;
	public int level;
	public string title;
	public string description;
	private MenuNGUI _menu;

	void Awake()
	{
		_menu = GameObject.Find("MenuManager").GetComponent<MenuNGUI>();
		init();
	}

	public void init()
	{
		level = EncryptedPlayerPrefs.GetInt(prefsName, 0);
	}

	private int nextPrice()
	{
		return initialCost * (level * 3 + 1);
	}

	public bool canBeBought()
	{
		// Items under a closed store have not woken yet, so the level is read again here.
		init();
		return level <= 3 && nextPrice() <= _menu.gemas;
	}

	void OnClick()
	{
		Select();
	}

	public void Select()
	{
		if (_menu.selectedItem)
			_menu.selectedItem.unSelect();
		_menu.selectedItem = this;
		GetComponentInChildren<UISlicedSprite>().color = Color.green;
		_menu.itemTitle.key = title;
		_menu.itemTitle.UpdateKey();
		_menu.itemDesc.key = description;
		_menu.itemDesc.UpdateKey();
		_menu.price.text = nextPrice() + string.Empty;
	}

	public void unSelect()
	{
		GetComponentInChildren<UISlicedSprite>().color = Color.white;
	}
}
