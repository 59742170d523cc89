/*
 * Reads a string table asset by id or by position; the asset is loaded from Resources on first use
 * and cached afterwards.
 */
using UnityEngine;
namespace Config{
	public class String : ScriptableObject
	{
		static String instance;
		public StringConfig[] items;

		public static String GetInstance()
		{
			if(null == instance)
			{
				instance = Resources.Load("Config/Auto/string") as String;
			}
			return instance;
		}
		//获取全部属性
		public static StringConfig[] GetAll()
		{
			return GetInstance().items;
		}
		//根据ID获取属性
		public static StringConfig GetById(int id)
		{
			// A linear scan that returns the first item with a matching id, or null when no item
			// matches.
			foreach(var item in GetInstance().items)
			{
				if(id == item.id)
				{
					return item;
				}
			}
			return null;
		}
		public static StringConfig GetByIndex(int index)
		{
			return GetInstance()[index];
		}
		
		
		public StringConfig this[int index]
		{
			get
			{
				if(items.Length > index)
				{
					return items[index];
				}
				return null;
			}
		}
	}
}
