using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 广告平台信息
/// </summary>
[System.Serializable]
public class AdPlatformInfo
{
	public AdPlatform adPlatform;
	public AdOSPlatformInfo[] adOSPlatformInfos;
	/// <summary>
	/// Built at load from adOSPlatformInfos for lookup by OS.
	/// </summary>
	public Dictionary<OSPlatform, AdOSPlatformInfo> adOSPlatformInfoDic;
}

/// <summary>
/// 平台下的操作系统信息
/// </summary>
[System.Serializable]
public class AdOSPlatformInfo
{
	public OSPlatform osPlatform;
	public string bannerAdUnitId;
	public string interstitialNormalAdUnitId;
	public string interstitialVideoAdUnitId;
}

/// <summary>
/// 广告配置，广告平台-》广告操作系统-》广告ID
/// </summary>
public class AdConfig : ScriptableObject {

	public int adFrom; 
	public int adInterval;   
	public int videoAdInterval;   
	
	public AdPlatformInfo[] adPlatformInfos;
	/// <summary>
	/// Filled on first load from adPlatformInfos, keyed by ad platform.
	/// </summary>
	public Dictionary<AdPlatform, AdPlatformInfo> adPlatformInfoDic;

	/// <summary>
	/// 每个多少分进行弹出广告
	/// </summary>
	/// <returns>The ad interval.</returns>
	public static int GetAdInterval()
	{
		return GetInstance().adInterval;
	}

	/// <summary>
	/// 视频广告弹出间隔.
	/// </summary>
	/// <returns>The video ad interval.</returns>
	public static int GetVideoAdInterval()
	{
		return GetInstance().videoAdInterval;
	}

	public static int GetAdFrom()
	{
		return GetInstance().adFrom;
	}
	
	private static AdConfig _instance = null;
	
	/// <summary>
	/// Loads once from Resources and builds both lookup tables; later calls return the cached
	/// instance.
	/// </summary>
	private static AdConfig GetInstance()
	{
		if(null == _instance)
		{
			_instance = Resources.Load<AdConfig>(string.Format("Config/{0}", "AdConfig"));
			if(null == _instance)
			{
				// If the asset is missing, null is returned and the next call tries the load
				// again.
				return null;
			}

			if(null != _instance.adPlatformInfos)
			{
				_instance.adPlatformInfoDic = new Dictionary<AdPlatform, AdPlatformInfo>();
				for(int i=0; i<_instance.adPlatformInfos.Length; i++)
				{
					var adPlatformInfo = _instance.adPlatformInfos[i];
					// Dictionary.Add throws on a duplicate key, so each platform may appear only
					// once in adPlatformInfos.
					_instance.adPlatformInfoDic.Add(adPlatformInfo.adPlatform, adPlatformInfo);
					if(null != adPlatformInfo.adOSPlatformInfos)
					{
						adPlatformInfo.adOSPlatformInfoDic = new Dictionary<OSPlatform, AdOSPlatformInfo>();
						for(int j = 0; j < adPlatformInfo.adOSPlatformInfos.Length; j++)
						{
							var	adOSPlatformInfo = adPlatformInfo.adOSPlatformInfos[j];
							// Likewise each OS may appear only once per platform.
							adPlatformInfo.adOSPlatformInfoDic.Add(adOSPlatformInfo.osPlatform, adOSPlatformInfo);
						}					
					}
				}
			}
		}
		return _instance;
	}
	
	public static string GetAdUnitId(AdPlatform adPlatform, AdType adType)
	{
#if UNITY_EDITOR
		var osPlatform = OSPlatform.Editor;
#elif UNITY_IOS
		var osPlatform = OSPlatform.IOS;
#else
		var osPlatform = OSPlatform.Android;
#endif
		// Editor and Amazon get no ad unit id.
		if(osPlatform == OSPlatform.Editor || osPlatform == OSPlatform.Amazon)
		{
			return null;	
		}
		
		
		// A platform or OS that is not configured gets no ad unit id.
		AdPlatformInfo adPlatformInfo = null;
		if(null != GetInstance().adPlatformInfoDic)
			GetInstance().adPlatformInfoDic.TryGetValue(adPlatform, out adPlatformInfo);
		if( null != adPlatformInfo)
		{
			AdOSPlatformInfo adOSPlatformInfo = null;
			if(null != adPlatformInfo.adOSPlatformInfoDic)
				adPlatformInfo.adOSPlatformInfoDic.TryGetValue(osPlatform, out adOSPlatformInfo);
			if(null != adOSPlatformInfo)
			{
				switch(adType)
				{
				case AdType.Banner:
					return adOSPlatformInfo.bannerAdUnitId;
				case AdType.InterstitialNormal:
					return adOSPlatformInfo.interstitialNormalAdUnitId;
				case AdType.InterstitialVideo:
					return adOSPlatformInfo.interstitialVideoAdUnitId;
				// Ad types not listed here have no unit id.
				default:
					return null;
				}
			}
		}
		return null;
	}
}
