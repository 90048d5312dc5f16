/*
 * Looks up display strings through one lazily created shared instance. Nested dictionary data
 * given to initData is searched by dotted key paths. A localization JSON resource is loaded on
 * first use and searched by app language, with English as the fallback. Both lookups return "@_"
 * plus the key when nothing matches, and the overloads replace "{0}", "{1}" and so on with the
 * given values.
 */
using System.Collections.Generic;
using Beef;
using Beef.Data;
using JsonFx.Json;
using UnityEngine;

public class DataStr {
	// ----------- singleton ----------
	private static DataStr _instance;
	/// <summary>
	/// Root of the nested table set by initData; each level maps a key segment to a string or to
	/// another such dictionary.
	/// </summary>
	protected Dictionary<string, object> dict;
	protected bool _inited;
	protected DataLocalStrVO localStrings = null;

	protected DataStr() {
	}
	protected static DataStr instance {
		get {
			if( _instance == null )
				_instance = new DataStr();
			return _instance;
		}
	}
	// ---------- normal func ---------

	protected bool inited {
		get { return _inited; }
	}
	protected void _initData( Dictionary<string, object> data ) {
		dict = data;
		_inited = true;
	}
	string _tipCtx;
	string tip { get {return _tipCtx;} set{_tipCtx=value;} }
	/// <summary>
	/// Walks one dictionary level per dot-separated segment, e.g. "ui.ok" on {ui:{ok:"OK"}} returns
	/// "OK"; a string found early ends the walk, so "ui.ok.x" also returns "OK".
	/// </summary>
	protected string _getString( string key ) {
		string err = "@_" +key;
		var keys = key.Split( '.' );
		var curDict = dict;
		foreach( var k in keys ) {
			object value;
			if( curDict != null && curDict.TryGetValue( k, out value ) ) {
				if( value == null ) {
					tip	 = ( "key: " + key + "\tvalue: null " );
					return err;
				}
				if( value.GetType() == typeof( Dictionary<string, object> ) ) {
					curDict = (Dictionary<string, object>)value;
				} else if( value.GetType() == typeof( string ) ) {
					tip = ( "key: " + key + "\tvalue: " + value );
					return value.ToString();
				} else {
					tip = ( "key: " + key + "\tvalue: unknown object " );
					return err;
				}
			} else
				break;
		}
		// A missing segment, or a path that ends on a dictionary, reaches this not-match result.
		tip = ( "key: " + key + "\tvalue: not match" );
		return err;
	}
	// ---------------------------------------------
	// static
	// ---------------------------------------------

	public static bool IsInitialized() {
		return instance.inited;
	}

	public static void initData( Dictionary<string, object> data ) {
		instance._initData( data );
	}

	public static string getStringWithSymbol( string key, string s = ":" ) {
		return getString( key ) + s;
	}

	public static string getString( string key ) {
		// Uses the field rather than the property, so before any initData or getLocalString call
		// no instance exists and the fallback is returned.
		if( _instance != null ) {
			return _instance._getString( key );
		}
		return "@_" + key;
	}

	public static string getString( string key, params object[] vars ) {
		string defaultStr = getString( key );
		int i = 0;
		if( vars != null ) {
			foreach( var item in vars ) {
				// A null item only logs a warning and does not advance i, so the next value fills
				// the same placeholder.
				if( item != null ) {
					defaultStr = defaultStr.Replace( "{" + i + "}", item.ToString() );
					i++;
				}
				else {
					Debug.LogWarning("getString var["+i+"]  is null!");
				}
			}
		}
		return defaultStr;
	}

	public static string formatString( string str, params object[] vars ) {
		string newStr = str;
		string value;
		int i = 0;
		foreach( var item in vars ) {
			if( item == null ) {
				value = "null";
			}
			else {
				value = item.ToString();
			}
			newStr = newStr.Replace( "{" + i + "}", value );
			i++;
		}
		return newStr;
	}

	/// <summary>
	/// 获取配置表的中本地化字符串
	/// </summary>
	/// <returns>The local string.</returns>
	/// <param name="key">Key.</param>
	public static string getLocalString(string key) {
		if (instance != null) {
			return _instance._getLocalString(key);
		}
		return string.Empty;
	}

	public static string getLocalString(string key, params object[] vars) {
		string defaultStr = getLocalString (key);
		int i = 0;
		if (vars != null) {
			foreach (var item in vars) {
				// A null value leaves its placeholder as it is.
				if (item != null) {
					defaultStr = defaultStr.Replace ("{" + i + "}", item.ToString ());
				}
				i++;
			}
		}
		return defaultStr;
	}

	public string _getLocalString(string key) {

		// The resource is parsed once and cached; if it is missing, nothing is cached and the raw
		// key is returned, so the load is tried again on the next call.
		if (localStrings == null) {
			TextAsset textAsset = Resources.Load ("Localization/LocalizationStrings", typeof(TextAsset)) as TextAsset;
			if (textAsset == null) {
				Debug.Log ("fuck, I can not get local string files: ");
				return key;
			}
			localStrings = JsonReader.Deserialize<DataLocalStrVO> (textAsset.text);
		}

		if (localStrings != null && localStrings.root != null) {
			string language = SystemLanguage.GetAppLanguage();

			if (localStrings.root.ContainsKey (language) && localStrings.root[language].ContainsKey (key)) {
				//this is first level, if exist return directly
				return localStrings.root [language] [key];
			}
				//this is base level, if it is not english
			else if (language != "en") {
				language = "en";
				if (localStrings.root.ContainsKey (language) && localStrings.root [language].ContainsKey (key)) {
					return localStrings.root [language] [key];
				}
			}

		}
		return "@_" + key;
	}
}
