/*
 * Wraps a remote XML web API whose responses carry a result element, a server time and an expiry
 * time, and keeps each parsed answer in a cache on disk. Static methods fetch account-independent
 * data into three process-wide caches that are written together to one shared file. Instance
 * methods fetch account and character data into a UserCache, written to a per-user file behind a
 * version number. Each public fetch loads its cache file once, returns the cached value while it
 * is fresh, and otherwise posts through SendXmlRequest, checks the envelope in GetXmlResult,
 * parses the named rowset, stores the result with its expiry and persists. Cache files are read
 * back through CacheBinder, which limits the types a file may name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Xml;
using System.IO;
using System.Globalization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Eve.API
{
	public class EveAPI
	{
		#region Constructors
		/// <summary>
		/// With this constructor characterId stays 0, so character-scoped calls send characterID=0
		/// and cache their results under key 0 until CharacterId is set.
		/// </summary>
		public EveAPI(int userId, string apiKey)
		{
			this.userId = userId;
			this.apiKey = apiKey;
		}

		public EveAPI(int userId, string apiKey, int characterId)
		{
			this.userId = userId;
			this.apiKey = apiKey;
			this.characterId = characterId;
		}
		#endregion //Constructors

		#region Private Variables
		private int userId;
		private string apiKey;
		private int characterId;
		/// <summary>
		/// An empty string means the default per-user path has not been built yet; the
		/// UserCacheFile getter fills it on first read.
		/// </summary>
		private string userCacheFile = "";
		#endregion //Private Variables

		#region Properties
		/// <summary>
		/// The getter builds the default path under the local application data folder on first use.
		/// The setter moves an existing cache file to the new path. Otherwise it creates an empty
		/// file, or opens the existing one for exclusive write and closes it, so a path that cannot
		/// be written fails here instead of at the next persist.
		/// </summary>
		public static string StaticCacheFile
		{
			get
			{
				if (staticCacheFile == "")
				{
					staticCacheFile = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + System.IO.Path.DirectorySeparatorChar + "Eve.API.Cache.Static.dat";
				}
				return staticCacheFile;
			}
			set
			{
				if (value != staticCacheFile)
				{
					if (File.Exists(staticCacheFile))
					{
						// File.Move throws if a file already exists at the new path; the field
						// then keeps the old path.
						File.Move(staticCacheFile, value);
					}
					else if (!File.Exists(value))
					{
						FileStream fs = File.Create(value);
						fs.Close();
					}
					else
					{
						FileStream fs = File.Open(value, FileMode.Open, FileAccess.Write, FileShare.None);
						fs.Close();
					}

					staticCacheFile = value;
				}
			}
		}

		public int CharacterId
		{
			get
			{
				return characterId;
			}
			set
			{
				characterId = value;
			}
		}

		/// <summary>
		/// The default name embeds userId, so userId 42 gives Eve.API.Cache.42.dat and each account
		/// keeps a separate file. The setter follows the same move, create or open steps as
		/// StaticCacheFile. An empty file created here fails the version read in RetrieveUserCache
		/// and is deleted there.
		/// </summary>
		public string UserCacheFile
		{
			get
			{
				if (userCacheFile == "")
				{
					userCacheFile = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + System.IO.Path.DirectorySeparatorChar + "Eve.API.Cache." + userId + ".dat";
				}
				return userCacheFile;
			}
			set
			{
				if (value != userCacheFile)
				{
					if (File.Exists(userCacheFile))
					{
						File.Move(userCacheFile, value);
					}
					else if (!File.Exists(value))
					{
						FileStream fs = File.Create(value);
						fs.Close();
					}
					else
					{
						FileStream fs = File.Open(value, FileMode.Open, FileAccess.Write, FileShare.None);
						fs.Close();
					}

					userCacheFile = value;
				}
			}
		}
		#endregion //Properties

		#region Internal variables
		/// <summary>
		/// Written ahead of the user cache and compared on load; a file holding any other number is
		/// deleted rather than deserialized, so this must change whenever the serialized shape of
		/// UserCache, CharacterCache or Cache changes.
		/// </summary>
		private const int UserCacheVersion = 2;
		/// <summary>
		/// Compared with the version attribute of each response in GetXmlResult, not with either
		/// cache file.
		/// </summary>
		private const int SupportedVersion = 1;
		public static string EveAPIURL = "api.eve-online.com";
		/// <summary>
		/// These shared instances are handed to every caller by reference, so changing their Code
		/// or Message alters what later calls return.
		/// </summary>
		private static Error success = new Error(ErrorCode.Success, "");
		private static Error cached = new Error(ErrorCode.ResultCached, "");
		private static Error unsupported = new Error(ErrorCode.UnsupportedVersion, "");
		/// <summary>
		/// Both are reset by every GetXmlResult call, error responses included. timeDiff is local
		/// time minus server time, is shared by all instances, and is copied into each Cache when
		/// it is created.
		/// </summary>
		private static DateTime currentEveTime = DateTime.MinValue;
		private static TimeSpan timeDiff;

		/// <summary>
		/// Static, so the shared file is read at most once per process, even when that read fails.
		/// </summary>
		private static bool staticCacheRetrieved = false;
		private static string staticCacheFile = "";
		/// <summary>
		/// The initial caches have CacheUntil at MinValue, so the first call fetches from the
		/// server unless the file supplies a fresher entry.
		/// </summary>
		private static Cache<List<SkillGroup>> skillTreeCache = new Cache<List<SkillGroup>>();
		private static Cache<Dictionary<int, string>> refTypeCache = new Cache<Dictionary<int, string>>();
		private static Cache<List<SolarSystem>> solarSystemCache = new Cache<List<SolarSystem>>();

		/// <summary>
		/// Per instance, so two EveAPI objects for the same user each read the file once and then
		/// keep separate in-memory caches.
		/// </summary>
		private bool userCacheRetrieved = false;
		private UserCache userCache = new UserCache();
		#endregion //Internal variables

		#region Public Methods (static)
		/// <summary>
		/// Both the cached path and the fresh path give the caller a new list, so changing it
		/// leaves the cache untouched. On an error status, groups stays empty.
		/// </summary>
		public static Error GetSkillTree(out List<SkillGroup> groups)
		{
			RetrieveStaticCache();
			if (skillTreeCache != null && skillTreeCache.UseCached)
			{
				groups = new List<SkillGroup>(skillTreeCache.Value);
				return cached;
			}
			
			XmlElement result;
			Error status = success;
			groups = new List<SkillGroup>();
			DateTime cacheUntil;

			status = GetXmlResult(SendXmlRequest("/eve/SkillTree.xml.aspx"), out result, out cacheUntil);
			if (status.Code != ErrorCode.Success) return status;

			// Only the rowset whose name attribute is skillGroups is parsed; other children of
			// result are skipped. A child with no name attribute makes the indexer return null and
			// throws.
			foreach (XmlElement element in result.ChildNodes)
			{
				if (element.Attributes["name"].Value == "skillGroups")
				{
					foreach (XmlElement group in element.ChildNodes)
					{
						groups.Add(new SkillGroup(group));
					}
				}
			}

			// The Cache is built only after GetXmlResult, so it captures the clock offset measured
			// from this response.
			skillTreeCache = new Cache<List<SkillGroup>>(timeDiff);
			skillTreeCache.Value = new List<SkillGroup>(groups);
			skillTreeCache.CacheUntil = cacheUntil;
			// All three static caches are rewritten, not only this one, because the file holds
			// them as one fixed sequence.
			PersistStaticCache();

			return status;
		}

		/// <summary>
		/// Unlike the list methods, the caller receives the cached dictionary itself, so changes to
		/// it are seen by later cached calls and written by the next persist.
		/// </summary>
		public static Error GetRefTypes(out Dictionary<int, string> refTypes)
		{
			RetrieveStaticCache();
			if (refTypeCache != null && refTypeCache.UseCached)
			{
				refTypes = refTypeCache.Value;
				return cached;
			}

			XmlElement result;
			Error status = success;
			refTypes = new Dictionary<int, string>();
			DateTime cacheUntil;

			status = GetXmlResult(SendXmlRequest("/eve/RefTypes.xml.aspx"), out result, out cacheUntil);
			if (status.Code != ErrorCode.Success) return status;

			foreach (XmlElement element in result.ChildNodes)
			{
				if (element.Attributes["name"].Value == "refTypes")
				{
					foreach (XmlElement type in element.ChildNodes)
					{
						// A repeated refTypeID makes Add throw ArgumentException and a non-numeric
						// one throws FormatException; both propagate and leave the previous cache
						// in place.
						refTypes.Add(int.Parse(type.Attributes["refTypeID"].Value), type.Attributes["refTypeName"].Value);
					}
				}
			}

			refTypeCache = new Cache<Dictionary<int, string>>(timeDiff);
			refTypeCache.Value = refTypes;
			refTypeCache.CacheUntil = cacheUntil;
			PersistStaticCache();

			return status;
		}

		/// <summary>
		/// Same flow as GetSkillTree, parsing the solarSystems rowset into SolarSystem objects and
		/// returning copies of the cached list.
		/// </summary>
		public static Error GetSovereignty(out List<SolarSystem> solarSystems)
		{
			RetrieveStaticCache();
			if (solarSystemCache != null && solarSystemCache.UseCached)
			{
				solarSystems = new List<SolarSystem>(solarSystemCache.Value);
				return cached;
			}

			XmlElement result;
			Error status = success;
			solarSystems = new List<SolarSystem>();
			DateTime cacheUntil;

			status = GetXmlResult(SendXmlRequest("/map/Sovereignty.xml.aspx"), out result, out cacheUntil);
			if (status.Code != ErrorCode.Success) return status;

			foreach (XmlElement element in result.ChildNodes)
			{
				if (element.Attributes["name"].Value == "solarSystems")
				{
					foreach (XmlElement sys in element.ChildNodes)
					{
						solarSystems.Add(new SolarSystem(sys));
					}
				}
			}

			solarSystemCache = new Cache<List<SolarSystem>>(timeDiff);
			solarSystemCache.Value = new List<SolarSystem>(solarSystems);
			solarSystemCache.CacheUntil = cacheUntil;
			PersistStaticCache();

			return status;
		}

		/// <summary>
		/// FileMode.Create truncates the file, and the write order must match the read order in
		/// RetrieveStaticCache.
		/// </summary>
		private static void PersistStaticCache()
		{
			FileStream fs = new FileStream(StaticCacheFile, FileMode.Create, FileAccess.Write, FileShare.None);
			BinaryFormatter bf = new BinaryFormatter();

			bf.Serialize(fs, skillTreeCache);
			bf.Serialize(fs, refTypeCache);
			bf.Serialize(fs, solarSystemCache);

			fs.Close();
		}

		/// <summary>
		/// The flag is set before the open, so a missing or unreadable file is not tried again. If
		/// one of the three reads fails, caches read before it keep their loaded values and later
		/// ones keep their defaults. Unlike the user cache, the file is not deleted.
		/// </summary>
		private static void RetrieveStaticCache()
		{
			if (staticCacheRetrieved) return;
			staticCacheRetrieved = true;

			FileStream fs;
			try
			{
				fs = new FileStream(StaticCacheFile, FileMode.Open, FileAccess.Read, FileShare.Read);
			}
			catch
			{
				return;
			}

			if (fs == null)
				return;

			//the StaticCacheFile setter leaves a new cache file empty
			if (fs.Length == 0)
			{
				fs.Close();
				return;
			}

			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new CacheBinder();

			try
			{
				//deserialize skilltree cache
				skillTreeCache = (Cache<List<SkillGroup>>)bf.Deserialize(fs);

				//deserialize reftypes cache
				refTypeCache = (Cache<Dictionary<int, string>>)bf.Deserialize(fs);

				//deserialize solarsystems cache
				solarSystemCache = (Cache<List<SolarSystem>>)bf.Deserialize(fs);
			}
			catch
			{
				//a corrupt cache file, or one of another format, is read as no cache
			}

			fs.Close();
		}
		#endregion //Public Methods (static)

		#region Public Methods (non-static)
		/// <summary>
		/// The request sends only userID and apiKey, and the result is cached on UserCache itself,
		/// so it is shared by every character of the account.
		/// </summary>
		public Error GetCharacters(out List<CharacterInfo> chars)
		{
			RetrieveUserCache();
			if (userCache.CharacterInfo != null && userCache.CharacterInfo.UseCached)
			{
				chars = new List<CharacterInfo>(userCache.CharacterInfo.Value);
				return cached;
			}
			
			XmlElement result;
			Error status = success;
			chars = new List<CharacterInfo>();
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			DateTime cacheUntil;

			parameters["userID"] = userId.ToString();
			parameters["apiKey"] = apiKey;

			status = GetXmlResult(SendXmlRequest("/account/Characters.xml.aspx", parameters), out result, out cacheUntil);
			if (status.Code != ErrorCode.Success) return status;

			foreach (XmlElement element in result.ChildNodes)
			{
				if (element.Attributes["name"].Value == "characters")
				{
					foreach (XmlElement character in element.ChildNodes)
					{
						chars.Add(new CharacterInfo(character));
					}
				}
			}

			userCache.CharacterInfo = new Cache<List<CharacterInfo>>(timeDiff);
			userCache.CharacterInfo.Value = new List<CharacterInfo>(chars);
			userCache.CharacterInfo.CacheUntil = cacheUntil;
			PersistUserCache();

			return status;
		}

		/// <summary>
		/// sheet stays null when the status is an error, and a cache hit returns the cached
		/// CharacterSheet instance itself.
		/// </summary>
		public Error GetCharacterSheet(out CharacterSheet sheet)
		{
			RetrieveUserCache();
			// The UserCache indexer creates an empty CharacterCache on first access, so this read
			// adds an entry that the next PersistUserCache writes out.
			if (userCache[CharacterId].CharacterSheet != null && userCache[CharacterId].CharacterSheet.UseCached)
			{
				sheet = userCache[CharacterId].CharacterSheet.Value;
				return cached;
			}

			XmlElement result;
			Error status = success;
			sheet = null;
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			DateTime cacheUntil;

			parameters["userID"] = userId.ToString();
			parameters["apiKey"] = apiKey;
			parameters["characterID"] = characterId.ToString();

			status = GetXmlResult(SendXmlRequest("/char/CharacterSheet.xml.aspx", parameters), out result, out cacheUntil);
			if (status.Code != ErrorCode.Success) return status;

			sheet = new CharacterSheet(result);

			userCache[CharacterId].CharacterSheet = new Cache<CharacterSheet>(timeDiff);
			userCache[CharacterId].CharacterSheet.Value = sheet;
			userCache[CharacterId].CharacterSheet.CacheUntil = cacheUntil;
			PersistUserCache();

			return status;
		}

		/// <summary>
		/// Same flow as GetCharacterSheet for the skill-in-training endpoint; training is null on
		/// error.
		/// </summary>
		public Error GetSkillInTraining(out SkillTraining training)
		{
			RetrieveUserCache();
			if (userCache[CharacterId].SkillTraining != null && userCache[CharacterId].SkillTraining.UseCached)
			{
				training = userCache[CharacterId].SkillTraining.Value;
				return cached;
			}

			XmlElement result;
			Error status = success;
			training = null;
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			DateTime cacheUntil;

			parameters["userID"] = userId.ToString();
			parameters["apiKey"] = apiKey;
			parameters["characterID"] = characterId.ToString();

			status = GetXmlResult(SendXmlRequest("/char/SkillInTraining.xml.aspx", parameters), out result, out cacheUntil);
			if (status.Code != ErrorCode.Success) return status;

			training = new SkillTraining(result);
			
			userCache[CharacterId].SkillTraining = new Cache<SkillTraining>(timeDiff);
			userCache[CharacterId].SkillTraining.Value = training;
			userCache[CharacterId].SkillTraining.CacheUntil = cacheUntil;
			PersistUserCache();

			return status;
		}

		/// <summary>
		/// Each page is cached separately under its account and beforeRefId, so requests with
		/// beforeRefId 0 and 500 make two entries with their own expiry times.
		/// </summary>
		public Error GetWalletJournal(WalletAccountKey account, int beforeRefId, out List<WalletJournalEntry> journal)
		{ 
			RetrieveUserCache();
			// ContainsKey is checked at each level first because the nested dictionaries are
			// filled lazily, and indexing a missing key would throw KeyNotFoundException.
			if (userCache[CharacterId].WalletJournal.ContainsKey(account)
				&& userCache[CharacterId].WalletJournal[account].ContainsKey(beforeRefId)
				&& userCache[CharacterId].WalletJournal[account][beforeRefId] != null
				&& userCache[CharacterId].WalletJournal[account][beforeRefId].UseCached)
			{
				journal = new List<WalletJournalEntry>(userCache[CharacterId].WalletJournal[account][beforeRefId].Value);
				return cached;
			}
			
			XmlElement result;
			Error status = success;
			journal = new List<WalletJournalEntry>();
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			DateTime cacheUntil;
			string url = "";
			
			parameters["userID"] = userId.ToString();
			parameters["apiKey"] = apiKey;
			parameters["characterID"] = characterId.ToString();
			// The Character enum value holds the negated server key, so it is negated back and
			// sent to the /char/ endpoint; every other value is sent as it is to /corp/.
			if (account == WalletAccountKey.Character)
			{
				parameters["accountKey"] = (-(int)account).ToString();
				url = "/char/";
			}
			else
			{
				parameters["accountKey"] = ((int)account).ToString();
				url = "/corp/";
			}
			parameters["beforeRefID"] = beforeRefId.ToString();

			status = GetXmlResult(SendXmlRequest(url + "WalletJournal.xml.aspx", parameters), out result, out cacheUntil);
			if (status.Code != ErrorCode.Success) return status;

			foreach (XmlElement element in result.ChildNodes)
			{
				if (element.Attributes["name"].Value == "entries")
				{
					foreach (XmlElement entry in element.ChildNodes)
					{
						journal.Add(new WalletJournalEntry(entry));
					}
				}
			}

			// The inner dictionary for an account is created the first time one of its pages is
			// stored.
			if (!userCache[CharacterId].WalletJournal.ContainsKey(account)) userCache[CharacterId].WalletJournal[account] = new Dictionary<int, Cache<List<WalletJournalEntry>>>();
			userCache[CharacterId].WalletJournal[account][beforeRefId] = new Cache<List<WalletJournalEntry>>(timeDiff);
			userCache[CharacterId].WalletJournal[account][beforeRefId].Value = new List<WalletJournalEntry>(journal);
			userCache[CharacterId].WalletJournal[account][beforeRefId].CacheUntil = cacheUntil;
			PersistUserCache();

			return status;
		}

		/// <summary>
		/// Same layout and paging as GetWalletJournal, keyed by beforeTransId and parsing the
		/// transactions rowset.
		/// </summary>
		public Error GetWalletTransactions(WalletAccountKey account, int beforeTransId, out List<WalletTransaction> trans)
		{
			RetrieveUserCache();
			if (userCache[CharacterId].WalletTransaction.ContainsKey(account)
				&& userCache[CharacterId].WalletTransaction[account].ContainsKey(beforeTransId)
				&& userCache[CharacterId].WalletTransaction[account][beforeTransId] != null
				&& userCache[CharacterId].WalletTransaction[account][beforeTransId].UseCached)
			{
				trans = new List<WalletTransaction>(userCache[CharacterId].WalletTransaction[account][beforeTransId].Value);
				return cached;
			}

			XmlElement result;
			Error status = success;
			trans = new List<WalletTransaction>();
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			DateTime cacheUntil;
			string url = "";

			parameters["userID"] = userId.ToString();
			parameters["apiKey"] = apiKey;
			parameters["characterID"] = characterId.ToString();
			// Same negation as in GetWalletJournal: a character account key is sent as the negated
			// enum value.
			if (account == WalletAccountKey.Character)
			{
				parameters["accountKey"] = (-(int)account).ToString();
				url = "/char/";
			}
			else
			{
				parameters["accountKey"] = ((int)account).ToString();
				url = "/corp/";
			}
			parameters["beforeTransID"] = beforeTransId.ToString();

			status = GetXmlResult(SendXmlRequest(url + "WalletTransactions.xml.aspx", parameters), out result, out cacheUntil);
			if (status.Code != ErrorCode.Success) return status;

			foreach (XmlElement element in result.ChildNodes)
			{
				if (element.Attributes["name"].Value == "transactions")
				{
					foreach (XmlElement entry in element.ChildNodes)
					{
						trans.Add(new WalletTransaction(entry));
					}
				}
			}

			if (!userCache[CharacterId].WalletTransaction.ContainsKey(account)) userCache[CharacterId].WalletTransaction[account] = new Dictionary<int, Cache<List<WalletTransaction>>>();
			userCache[CharacterId].WalletTransaction[account][beforeTransId] = new Cache<List<WalletTransaction>>(timeDiff);
			userCache[CharacterId].WalletTransaction[account][beforeTransId].Value = new List<WalletTransaction>(trans);
			userCache[CharacterId].WalletTransaction[account][beforeTransId].CacheUntil = cacheUntil;
			PersistUserCache();

			return status;
		}

		/// <summary>
		/// The corp flag picks both the endpoint and the cache slot, so character and corporation
		/// balances expire independently. A cache hit returns the cached dictionary instance
		/// itself.
		/// </summary>
		public Error GetWalletBalances(bool corp, out Dictionary<WalletAccountKey, WalletAccount> balance)
		{
			RetrieveUserCache();
			if (corp && userCache[CharacterId].CorporateBalance != null && userCache[CharacterId].CorporateBalance.UseCached)
			{
				balance = userCache[CharacterId].CorporateBalance.Value;
				return cached;
			}
			else if (!corp && userCache[CharacterId].CharacterBalance != null && userCache[CharacterId].CharacterBalance.UseCached)
			{
				balance = userCache[CharacterId].CharacterBalance.Value;
				return cached;
			}

			XmlElement result;
			Error status = success;
			balance = new Dictionary<WalletAccountKey, WalletAccount>();
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			DateTime cacheUntil;
			string url = corp ? "/corp/" : "/char/";

			parameters["userID"] = userId.ToString();
			parameters["apiKey"] = apiKey;
			parameters["characterID"] = characterId.ToString();

			status = GetXmlResult(SendXmlRequest(url + "AccountBalance.xml.aspx", parameters), out result, out cacheUntil);
			if (status.Code != ErrorCode.Success) return status;

			foreach (XmlElement element in result.ChildNodes)
			{
				if (element.Attributes["name"].Value == "accounts")
				{
					foreach (XmlElement entry in element.ChildNodes)
					{
						int id = int.Parse(entry.Attributes["accountID"].Value);
						int key = int.Parse(entry.Attributes["accountKey"].Value);
						// InvariantCulture makes a value such as 1234.56 parse the same whatever
						// the local culture's decimal separator is.
						double value = double.Parse(entry.Attributes["balance"].Value, CultureInfo.InvariantCulture);

						// A character key k from the server is stored as enum value -k, which
						// matches the negation applied when the journal and transaction methods
						// send a Character key.
						if (!corp)
							key = -key;

						WalletAccountKey accKey = (WalletAccountKey)key;

						WalletAccount acc = new WalletAccount();
						acc.Id = id;
						acc.Balance = value;

						// Indexer assignment, so a repeated account key keeps the last row instead
						// of throwing.
						balance[accKey] = acc;
					}
				}
			}

			if (corp)
			{
				userCache[CharacterId].CorporateBalance = new Cache<Dictionary<WalletAccountKey, WalletAccount>>(timeDiff);
				userCache[CharacterId].CorporateBalance.Value = balance;
				userCache[CharacterId].CorporateBalance.CacheUntil = cacheUntil;
			}
			else
			{
				userCache[CharacterId].CharacterBalance = new Cache<Dictionary<WalletAccountKey, WalletAccount>>(timeDiff);
				userCache[CharacterId].CharacterBalance.Value = balance;
				userCache[CharacterId].CharacterBalance.CacheUntil = cacheUntil;
			}
			PersistUserCache();

			return status;
		}

		/// <summary>
		/// Posts to the corporation endpoint only; the caller gets a copy of the cached list.
		/// </summary>
		public Error GetMemberTrackingData(out List<MemberTracking> track)
		{
			RetrieveUserCache();
			if (userCache[CharacterId].MemberTracking != null && userCache[CharacterId].MemberTracking.UseCached)
			{
				track = new List<MemberTracking>(userCache[CharacterId].MemberTracking.Value);
				return cached;
			}

			XmlElement result;
			Error status = success;
			track = new List<MemberTracking>();
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			DateTime cacheUntil;
			
			parameters["userID"] = userId.ToString();
			parameters["apiKey"] = apiKey;
			parameters["characterID"] = characterId.ToString();

			status = GetXmlResult(SendXmlRequest("/corp/MemberTracking.xml.aspx", parameters), out result, out cacheUntil);
			if (status.Code != ErrorCode.Success) return status;

			foreach (XmlElement element in result.ChildNodes)
			{
				if (element.Attributes["name"].Value == "members")
				{
					foreach (XmlElement member in element.ChildNodes)
					{
						track.Add(new MemberTracking(member));
					}
				}
			}
			
			userCache[CharacterId].MemberTracking = new Cache<List<MemberTracking>>(timeDiff);
			userCache[CharacterId].MemberTracking.Value = new List<MemberTracking>(track);
			userCache[CharacterId].MemberTracking.CacheUntil = cacheUntil;
			PersistUserCache();

			return status;
		}

		/// <summary>
		/// The version number is written first so RetrieveUserCache can reject an old file before
		/// reading the cache object.
		/// </summary>
		private void PersistUserCache()
		{
			FileStream fs = new FileStream(UserCacheFile, FileMode.Create, FileAccess.Write, FileShare.None);
			BinaryFormatter bf = new BinaryFormatter();

			bf.Serialize(fs, UserCacheVersion);
			bf.Serialize(fs, userCache);

			fs.Close();
		}

		/// <summary>
		/// Unlike RetrieveStaticCache, an unreadable version number, a different version or an
		/// unreadable body deletes the file, so the next persist starts fresh. An empty file fails
		/// the version read and is deleted as well.
		/// </summary>
		private void RetrieveUserCache()
		{
			if (userCacheRetrieved) return;
			userCacheRetrieved = true;

			FileStream fs;
			try
			{
				fs = new FileStream(UserCacheFile, FileMode.Open, FileAccess.Read, FileShare.Read);
			}
			catch
			{
				return;
			}

			if (fs == null)
				return;

			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new CacheBinder();

			//version checking - remove cache file if version doesn't match
			int version;
			try
			{
				version = (int)bf.Deserialize(fs);
			}
			catch
			{
				fs.Close();
				File.Delete(UserCacheFile);
				return;
			}
			if (version != UserCacheVersion)
			{
				fs.Close();
				File.Delete(UserCacheFile);
				return;
			}

			//deserialize user cache - remove cache file if it can't be read
			try
			{
				userCache = (UserCache)bf.Deserialize(fs);
			}
			catch
			{
				fs.Close();
				File.Delete(UserCacheFile);
				return;
			}

			fs.Close();
		}
		#endregion //Public Methods (non-static)

		#region Internal Methods/Classes (static)
		/// <summary>
		/// ResultCached means the out value came from the cache, so callers should treat both it
		/// and Success as data present. Error codes from the server are cast into this enum and can
		/// match none of these members.
		/// </summary>
		public enum ErrorCode
		{
			UnsupportedVersion = -1,
			Success = 0,
			ResultCached = 1
		}

		/// <summary>
		/// Message holds the server's error text and is empty for the three shared instances.
		/// </summary>
		public class Error
		{
			public ErrorCode Code;
			public string Message;

			internal Error(ErrorCode code, string msg)
			{
				Code = code;
				Message = msg;
			}
		}

		/// <summary>
		/// diff is set once, when the entry is created, and is serialized with it, so a reloaded
		/// entry keeps the clock offset from its own fetch.
		/// </summary>
		[Serializable()]
		private class Cache<T>
		{
			private TimeSpan diff = new TimeSpan();

			public DateTime CacheUntil = DateTime.MinValue;
			public T Value = default(T);

			public Cache()
			{
			}

			public Cache(TimeSpan timeDiff)
			{
				diff = timeDiff;
			}

			/// <summary>
			/// The local time is shifted by diff to estimate server time before it is compared with
			/// the server-given expiry. If the local clock runs 5 minutes ahead, a local reading 3
			/// minutes past CacheUntil maps to 2 minutes before it, so the cached value is still
			/// used.
			/// </summary>
			public bool UseCached
			{
				get
				{
					return (DateTime.Now - diff < CacheUntil);
				}
			}
		}

		/// <summary>
		/// Holds every per-character cache slot. The dictionaries start empty rather than null,
		/// which the wallet methods rely on when they call ContainsKey directly.
		/// </summary>
		[Serializable()]
		private class CharacterCache
		{
			Cache<CharacterSheet> characterSheetCache = new Cache<CharacterSheet>();
			Cache<SkillTraining> skillTrainingCache = new Cache<SkillTraining>();
			Dictionary<WalletAccountKey, Dictionary<int, Cache<List<WalletJournalEntry>>>> walletJournalCache = new Dictionary<WalletAccountKey, Dictionary<int, Cache<List<WalletJournalEntry>>>>();
			Dictionary<WalletAccountKey, Dictionary<int, Cache<List<WalletTransaction>>>> walletTransactionCache = new Dictionary<WalletAccountKey, Dictionary<int, Cache<List<WalletTransaction>>>>();
			Cache<Dictionary<WalletAccountKey, WalletAccount>> charBalanceCache = new Cache<Dictionary<WalletAccountKey, WalletAccount>>();				//only have one set of accounts
			Cache<Dictionary<WalletAccountKey, WalletAccount>> corpBalanceCache = new Cache<Dictionary<WalletAccountKey, WalletAccount>>();				//since there's either a character or corp balance
			Cache<List<MemberTracking>> memberTrackingCache = new Cache<List<MemberTracking>>();

			public Cache<CharacterSheet> CharacterSheet
			{
				get
				{
					return characterSheetCache;
				}
				set
				{
					characterSheetCache = value;
				}
			}

			public Cache<SkillTraining> SkillTraining
			{
				get
				{
					return skillTrainingCache;
				}
				set
				{
					skillTrainingCache = value;
				}
			}

			public Dictionary<WalletAccountKey, Dictionary<int, Cache<List<WalletJournalEntry>>>> WalletJournal
			{
				set 
				{
					walletJournalCache = value; 
				}
				get
				{
					return walletJournalCache; 
				}
			}

			public Dictionary<WalletAccountKey, Dictionary<int, Cache<List<WalletTransaction>>>> WalletTransaction
			{
				set
				{
					walletTransactionCache = value;
				}
				get
				{
					return walletTransactionCache;
				}
			}

			public Cache<Dictionary<WalletAccountKey, WalletAccount>> CharacterBalance
			{
				get 
				{ 
					return charBalanceCache; 
				}
				set
				{ 
					charBalanceCache = value; 
				}
			}

			public Cache<Dictionary<WalletAccountKey, WalletAccount>> CorporateBalance
			{
				get 
				{ 
					return corpBalanceCache; 
				}
				set
				{ 
					corpBalanceCache = value; 
				}
			}
			
			public Cache<List<MemberTracking>> MemberTracking
			{
				get
				{
					return memberTrackingCache;
				}
				set
				{
					memberTrackingCache = value;
				}
			}
		}

		[Serializable()]
		private class UserCache
		{
			/// <summary>
			/// Maps a character id to its CharacterCache; entries are added by the indexer and
			/// never removed.
			/// </summary>
			Dictionary<int, CharacterCache> characterCache = new Dictionary<int, CharacterCache>();
			Cache<List<CharacterInfo>> characterInfoCache = new Cache<List<CharacterInfo>>();

			public CharacterCache this[int charId]
			{
				get
				{
					if (!characterCache.ContainsKey(charId))
					{
						characterCache[charId] = new CharacterCache();
					}
					return characterCache[charId];
				}
			}

			public Cache<List<CharacterInfo>> CharacterInfo
			{
				get 
				{
					return characterInfoCache;
				}
				set 
				{ 
					characterInfoCache = value; 
				}
			}
		}

		//restricts cache deserialization to this library's types and plain data/collection types
		private sealed class CacheBinder : SerializationBinder
		{
			/// <summary>
			/// Type.GetType is called with throwOnError false, so an unknown type comes back as
			/// null and is rejected with the same SerializationException as a disallowed one.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(typeName + ", " + assemblyName, false);
				if (type == null || !IsAllowed(type))
				{
					throw new SerializationException("Type not allowed in cache: " + typeName);
				}
				return type;
			}

			/// <summary>
			/// Dictionary&lt;int, CharacterCache&gt; passes: int is primitive, CharacterCache is in
			/// this assembly, and the Dictionary definition is in System.Collections.Generic. A
			/// type from any other assembly fails unless it comes from this assembly or the core
			/// library.
			/// </summary>
			private static bool IsAllowed(Type type)
			{
				if (type.IsArray)
					return IsAllowed(type.GetElementType());

				if (type.IsGenericType)
				{
					foreach (Type arg in type.GetGenericArguments())
					{
						if (!IsAllowed(arg))
							return false;
					}
					// Once its arguments pass, a generic type is judged by its open definition, so
					// its namespace and assembly are checked without the arguments.
					type = type.GetGenericTypeDefinition();
				}

				if (type.Assembly == typeof(EveAPI).Assembly)
					return true;

				if (type.Assembly != typeof(object).Assembly)
					return false;

				if (type.IsPrimitive || type.IsEnum || type == typeof(string))
					return true;

				// This admits core-library value types in System such as DateTime and TimeSpan,
				// which the Cache fields need.
				if (type.IsValueType && type.Namespace == "System")
					return true;

				return type.Namespace == "System.Collections.Generic" || type.Namespace == "System.Collections";
			}
		}
		#endregion //Internal Methods/Classes (static)

		#region Private Methods (static)
		/// <summary>
		/// This overload drops the expiry time for callers that do not cache the result.
		/// </summary>
		private static Error GetXmlResult(XmlDocument xd, out XmlElement result)
		{
			DateTime cacheUntil;
			return GetXmlResult(xd, out result, out cacheUntil);
		}

		/// <summary>
		/// result is null unless the status is Success. Version, time and error are checked before
		/// result is read, so an unsupported or error response never exposes a result. timeDiff is
		/// updated even when an error is returned.
		/// </summary>
		private static Error GetXmlResult(XmlDocument xd, out XmlElement result, out DateTime cacheUntil)
		{
			result = null;
			cacheUntil = DateTime.MinValue;

			XmlElement root = xd["eveapi"];
			int version = Int32.Parse(root.Attributes["version"].Value);
			if (version > SupportedVersion)
				return unsupported;
			currentEveTime = DateTime.Parse(root["currentTime"].InnerText);
			timeDiff = DateTime.Now - currentEveTime;			

			int errorCode;
			if (root["error"] != null)
			{
				errorCode = Int32.Parse(root["error"].Attributes["code"].Value);
				// The code attribute is cast straight to ErrorCode, and the element's text becomes
				// the message.
				return new Error((ErrorCode)errorCode, root["error"].InnerText);
			}
			result = root["result"];

			XmlElement cachedUntil = root["cachedUntil"];
			if (cachedUntil != null)
			{
				// When cachedUntil is absent, cacheUntil stays MinValue, so the stored entry is
				// never used and every call fetches again.
				cacheUntil = DateTime.Parse(cachedUntil.InnerText);
			}

			return success;
		}

		private static XmlDocument SendXmlRequest(string url)
		{
			return SendXmlRequest(url, new Dictionary<string, string>());
		}

		/// <summary>
		/// The parameters are joined as key=value pairs with &amp; in dictionary order and sent as
		/// the ASCII body of a form POST; for example, userID 5 and apiKey k give
		/// userID=5&amp;apiKey=k. An empty dictionary sends an empty body with ContentLength 0.
		/// </summary>
		private static XmlDocument SendXmlRequest(string url, Dictionary<string, string> parameters)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + EveAPIURL + "/" + url);
			request.Method = "POST";
			request.ContentType = "application/x-www-form-urlencoded";
			string body = "";

			foreach (KeyValuePair<string, string> pair in parameters)
			{
				if (body != "")
				{
					body += "&";
				}
				body += pair.Key + "=" + pair.Value;
			}

			byte[] byteArr = Encoding.ASCII.GetBytes(body);
			request.ContentLength = byteArr.Length;

			Stream stream = request.GetRequestStream();
			stream.Write(byteArr, 0, byteArr.Length);
			stream.Close();

			XmlDocument xd = new XmlDocument();
			// The response is disposed only after XmlDocument.Load has read its stream to the end;
			// network or HTTP failures surface as exceptions, not as Error values.
			using (WebResponse response = request.GetResponse())
			{
				Stream resp = response.GetResponseStream();
				xd.Load(resp);
			}
			return xd;
		}

		/// <summary>
		/// Matching is exact and case-sensitive on lowercase names; any other name returns the
		/// Attribute value 0.
		/// </summary>
		internal static Eve.API.Attribute GetAttribute(string name)
		{
			switch (name)
			{
				case "intelligence":
					return Attribute.Intelligence;
				case "memory":
					return Attribute.Memory;
				case "charisma":
					return Attribute.Charisma;
				case "perception":
					return Attribute.Perception;
				case "willpower":
					return Attribute.Willpower;
				default:
					return 0;
			}
		}
		#endregion //Private Methods (static)
	}
}
