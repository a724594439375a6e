using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

using UnityEngine;

/// <summary>
/// A machine counts as registered when the SHA-1 of SALT + serial + mac equals the hash stored in
/// PlayerPrefs.
/// </summary>
public class SerialChecker : MonoBehaviour
{
	//
	// Constants
	//
	public const string GAME_CODE = "FFS_2013_Final_GER_series1";
	public const string SERIAL_INFO_URL = "https://serials.publisher.example/serial.php";
	
	public const string PREF_HASH_KEY = "FFS_2013_Final_GER_HASH";
	public const string PREF_SERIAL_KEY = "FFS_2013_Final_GER_SERIAL";
	public const string PREF_ACTIVATION_KEY = "FFS_2013_Final_GER_ACTIVATION";
	
	public const string SALT = "YOUR_SALT_HERE";
	
	private SerialServerResponse m_serverResponse;
	
	[ContextMenu("Remove Serial Player Prefs")]
	public void RemoveSerialPlayerPrefs()
	{
		if( PlayerPrefs.HasKey(PREF_SERIAL_KEY) )
			PlayerPrefs.DeleteKey(PREF_SERIAL_KEY);
		
		if( PlayerPrefs.HasKey(PREF_HASH_KEY) )
			PlayerPrefs.DeleteKey(PREF_HASH_KEY);

		if( PlayerPrefs.HasKey(PREF_ACTIVATION_KEY) )
			PlayerPrefs.DeleteKey(PREF_ACTIVATION_KEY);
	}

	/// <summary>
	/// Check if a serial is already registered on this machine
	/// </summary>
	/// <returns>true, if this machine has a valid serial</returns>
	public bool CheckSerial(string macAddress)
	{
		if( PlayerPrefs.HasKey(PREF_SERIAL_KEY) && PlayerPrefs.HasKey(PREF_HASH_KEY) )
		{
			string hash = PlayerPrefs.GetString(PREF_HASH_KEY);
			// macAddress must be the same string used at registration or the hash cannot match.
			// The comparison is against lowercase hex.
			string secureHash = GetSHA1Hash(SALT + PlayerPrefs.GetString(PREF_SERIAL_KEY) + macAddress);
			
			if(secureHash == hash)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Returns the last server response code
	/// </summary>
	/// <returns>\see SerialServerResponse</returns>
	public SerialServerResponse GetServerResponse()
	{
		return m_serverResponse;
	}
	
	/// <summary>
	/// Registers a serial for this machine
	/// </summary>
	/// <returns>InternalError or result code of activation</returns>
	public IEnumerator RegisterGame(string serialBlock1, string serialBlock2, string serialBlock3, string serialBlock4, string macAddress)
	{
		string strSerial = serialBlock1 + serialBlock2 + serialBlock3 + serialBlock4;
		// Cut to 16 characters before trimming, so leading spaces count toward the 16. Both
		// overloads normalise the serial this same way.
		strSerial = strSerial.Substring(0, Mathf.Min(16, strSerial.Length)).Trim().ToLower();
		
		// Create form and add parameter
		WWWForm form = new WWWForm();
		form.AddField("serial", strSerial);
		form.AddField("gameCode", GAME_CODE);
		form.AddField("mac", macAddress);
		
		// Reset before yielding, so a caller polling GetServerResponse sees None while the request
		// is pending.
		m_serverResponse = SerialServerResponse.None;
		
		// Post activation request
		WWW www = new WWW(SERIAL_INFO_URL, form);
		yield return www;
		
		// Check response
		if( www.isDone == true )
		{
			if( string.IsNullOrEmpty(www.error) )
			{
				string wwwText = ConvertUTF8ToString( www.bytes );
				
                try
                {
                    // Parse response
                    SimpleJSONParser parser = new SimpleJSONParser(wwwText);
                    Dictionary<string, object> serialInformation = parser.Parse();

                    // A missing "code" key throws and ends up as InternalError below.
                    m_serverResponse = (SerialServerResponse)Convert.ToInt32((serialInformation["code"]));
                    Debug.Log("Server response code: " + m_serverResponse.ToString());

                    // Check server response code
                    if (m_serverResponse == SerialServerResponse.OK)
                    {
                        // Valid serial, put into player prefs
                        PlayerPrefs.SetString(PREF_SERIAL_KEY, strSerial);
                        // The prefs are written only for OK; other codes leave the stored serial
                        // and hash untouched.
                        PlayerPrefs.SetString(PREF_HASH_KEY, Convert.ToString(serialInformation["hash"]));
                    }
                    
                }
                catch( Exception e )
                {
                    Debug.Log("Error while parsing Serial-Information JSON." +
                              "\nDetails: " + e.Message);
                    m_serverResponse = SerialServerResponse.InternalError;
                }
                // Without this, the success path would fall through into the download error
                // handling below.
                yield break;
			}
		}
		
		Debug.Log("Error while downloading Serial-Information" +
		          "\nURL: " + SERIAL_INFO_URL +
		          "\nDetails: " + www.error);
		m_serverResponse = SerialServerResponse.InternalError;
	}
	
	/// <summary>
	/// Registers a valid serial (acquired by secondary means) for this machine. Hash must match.
	/// </summary>
	/// <param name="serialBlock1">4 Character Serial Block 1</param>
	/// <param name="serialBlock2">4 Character Serial Block 2</param>
	/// <param name="serialBlock3">4 Character Serial Block 3</param>
	/// <param name="serialBlock4">4 Character Serial Block 4</param>
	/// <param name="macAddress">this machine's mac address</param>
	/// <param name="hashCode">hash as acquired from secondary serial check</param>
	/// <returns>true if the serial and hash pair is valid for this machine</returns>
	public bool RegisterGame(string serialBlock1, string serialBlock2, string serialBlock3, string serialBlock4, string macAddress, string hashCode)
	{
		// create full serial without dashes
		string strSerial = serialBlock1 + serialBlock2 + serialBlock3 + serialBlock4;
		strSerial = strSerial.Substring(0, Mathf.Min(16, strSerial.Length)).Trim().ToLower();
		
		// clean up hash string: remove whitespace
		string tempHash = hashCode.Trim().ToLower().Replace(" ", string.Empty);
		
		// store serial and hash in player prefs
		PlayerPrefs.SetString(PREF_SERIAL_KEY, strSerial);
		// Stored before the check, so an invalid pair still replaces the previous values.
		PlayerPrefs.SetString(PREF_HASH_KEY, tempHash);
		
		return CheckSerial(macAddress);
	
	}
	
	/// <summary>
	/// Calculates the sha 1 hash of a string.
	/// </summary>
	/// <param name="text">the string to hash</param>
	/// <returns>sha1 hash of the string in hexdecimal</returns>
	public static string GetSHA1Hash(string text)
	{
		var SHA1CryptoService = new SHA1CryptoServiceProvider();
		string hash = null;
		string hexNumber = null;
		byte[] textBytes, hashBytes;
		
		// Convert text to bytes
		textBytes = Encoding.UTF8.GetBytes(text);
		
		// Compute hash
		hashBytes = SHA1CryptoService.ComputeHash(textBytes);
		
		for(int i = 0; i < hashBytes.Length; i++)
		{
			// Gives unpadded lowercase, so 0x0A is "a" and gets padded to "0a". 20 bytes give 40
			// characters.
			hexNumber = Convert.ToString(hashBytes[i], 16); // form hex octet
			if(hexNumber.Length == 1)
				hexNumber = "0" + hexNumber; // format byte, when one digit long
			hash += hexNumber; // append byte
		}
		return hash;
	}
	
	/// <summary>
	/// Returns the mac address of a wired or wireless network adapter.
	/// </summary>
	/// <returns>mac address as string</returns>
	public static string GetMacAddress()
	{
		List<NetworkInterface> listInterfaces = null;
		
		// Sort all network interface types by priority
		List<NetworkInterfaceType> networkInterfaceTypes = new List<NetworkInterfaceType>();
		networkInterfaceTypes.Add(NetworkInterfaceType.Wireless80211);
		networkInterfaceTypes.Add(NetworkInterfaceType.Ethernet);
		networkInterfaceTypes.Add(NetworkInterfaceType.FastEthernetFx);
		networkInterfaceTypes.Add(NetworkInterfaceType.FastEthernetT);
		networkInterfaceTypes.Add(NetworkInterfaceType.Ethernet3Megabit);

		// Get list of only valid network interfaces
		listInterfaces = new List<NetworkInterface>(NetworkInterface.GetAllNetworkInterfaces());
		// A 6-byte address prints as 12 hex digits. Shorter addresses and tunnel adapters are
		// dropped.
		listInterfaces.RemoveAll(  x => x.GetPhysicalAddress().ToString().Length < 12 ||
		                             x.NetworkInterfaceType == NetworkInterfaceType.Tunnel );
		
		// Sort list by priority (Network interface type should be more important than speed!)
		listInterfaces.Sort( (NetworkInterface a, NetworkInterface b) => 
		                    {
			                    // Same type: the faster adapter sorts first. Otherwise the type
			                    // with the larger index in networkInterfaceTypes sorts first, and
			                    // unlisted types (index -1) sort last.
			                    if(a.NetworkInterfaceType == b.NetworkInterfaceType)
				                    return (a.Speed > b.Speed ? -1 : 1);
			                    else
				                    return (networkInterfaceTypes.IndexOf(a.NetworkInterfaceType) > networkInterfaceTypes.IndexOf(b.NetworkInterfaceType) ? -1 : 1);
						     } );
		
		// Check if there is a valid network adapter
		if(listInterfaces.Count > 0)
		{
			return listInterfaces[0].GetPhysicalAddress().ToString();
		}
		
		// No valid mac address found
		// Try to create a new activation number
		if( PlayerPrefs.HasKey(PREF_ACTIVATION_KEY) )
		{
			return PlayerPrefs.GetString(PREF_ACTIVATION_KEY);
		}
		
		// Generate random 6 digit number (100000 - 999998)
		int activationNumber = UnityEngine.Random.Range(100000, 999999);
		PlayerPrefs.SetString(PREF_ACTIVATION_KEY, activationNumber.ToString());
		return activationNumber.ToString();
	}
	
	//
	//	Convert Utf 8 string
	//
	private static string ConvertUTF8ToString(byte[] utf8Bytes)
	{
		// Strips a UTF-8 byte order mark (EF BB BF) so the parser starts at the JSON text itself.
		if( utf8Bytes.Length >= 3 )
		{
			if( utf8Bytes[0] == 0xEF &&
			    utf8Bytes[1] == 0xBB  &&
			    utf8Bytes[2] == 0xBF )
			{
				return Encoding.UTF8.GetString(utf8Bytes, 3, utf8Bytes.Length - 3);
			}
		}
		return Encoding.UTF8.GetString(utf8Bytes);
	}
}
