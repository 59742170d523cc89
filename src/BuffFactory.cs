/*
 * Builds a buff from its integer id by using the id as an index into buffTypes and constructing
 * that type by reflection.
 */
using UnityEngine;
using System;
/// <summary>
/// 根据buff的id，通过反射创建对应的buff实例
/// </summary>
public static class BuffFactory {
	//Buff类型，需要添加BuffType需要添加对应新buff
	private static Type[] buffTypes = new Type[]{
		typeof(BuffShield),
		typeof(BuffFrozen),
		typeof(BuffDoubleScore),
		typeof(BuffRush),
		typeof(BuffRelax),
	};
	public static Buff CreateBuff(int id, float duration)
	{
		if(id < buffTypes.Length && id >= 0)
		{
			// Each listed type needs a constructor taking (int, float); id 3 builds a BuffRush.
			return System.Activator.CreateInstance(buffTypes[id], new object[]{id, duration}) as Buff;
		}
		return null;
	}
	
	public static Buff CreateBuff(BuffType buffType, float duration)
	{
		return CreateBuff((int)buffType, duration);
	}
}
