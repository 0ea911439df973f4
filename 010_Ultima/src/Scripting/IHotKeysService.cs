/*
 * Declares hotkey queries and storage: the available key characters, reserved combinations, and
 * per-object hotkeys read one at a time, by id list, or all keyed by string.
 */
using System;
using System.Collections.Generic;
using Ultima.Collections;
using Ultima.Metadata;

namespace Ultima.Scripting
{
	public interface IHotKeysService
	{
		String[] GetAvailableKeyChars();
		HotKey[] GetReservedHotKeys();
		Boolean IsReserved(Boolean ctrl, bool alt, bool shift, String key);
		HotKey GetObjectHotKey(Int64 objectId);
		IDictionary<Int64, HotKey> GetObjectsHotKeys(IDList objectIds);
		void SaveObjectHotKey(Int64 objectId, Boolean ctrl, Boolean alt, Boolean shift, String key);
		Dictionary<string, HotKey> GetObjectsHotkeys();
	}
}
