/*
 * Caches Resources.Load results by path, so each path is loaded from disk only once and later
 * calls return the cached object cast to T.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * 资源缓存管理。
 */

public class ResourceManager
{
	private static Dictionary<string, Object> resourceCache = new Dictionary<string, Object>();

	public static T Load<T>(string path) where T : Object
	{
		Object resource = null;
		bool isValueInCache = resourceCache.TryGetValue(path, out resource);

		if (!isValueInCache)
		{
			resource = Resources.Load(path);
			// A null result is cached too, so a missing path is not looked up again.
			resourceCache.Add(path, resource);
		}

		return (T)resource;
	} 
}
