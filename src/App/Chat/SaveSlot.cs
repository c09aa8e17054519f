/*
 * Holds one user profile slot: file and display names, a title, version and run counters, extra
 * data, a user id kept within 1 to 30000, and a PlayerOptions store built from the device profile
 * and main menu. The constructor gives the slot a random id and opens the store with the file name
 * and host. ApplyUserFileData later overwrites fields from loaded file data. Title changes and
 * save checks go through the store and are refused once Close has cleared IsActive.
 */
using App.Packing;
using App.Display;
using Layouts;
using StringResources;

namespace App.Chat
{
	public class SaveSlot
	{
		/// <summary>
		/// GenerateUserId and IsValidUserId write these bounds as literals rather than reading
		/// these constants, so any change must be made in all three places.
		/// </summary>
		public const ushort MinUserId = 1;

		public const ushort MaxUserId = 30000;

		private DeviceProfile deviceProfile;

		private MainMenuScreen mainMenu;

		private string fileName;

		private string displayName;

		public UserFileManager Host;

		public float gameVersion;

		public float fileVersion;

		private ushort userId;

		public string Title;

		public uint runCounter;

		public PlayerOptions Store;

		public object extraData;

		public bool IsActive;

		public bool P => IsActive;

		/// <summary>The profile's country code (dates are written for it).</summary>
		public string N => Title;

		public ushort GetUserId()
		{
			return userId;
		}

		public ushort A() => GetUserId();

		private void SetUserId(ushort aa)
		{
			userId = aa;
		}

		/// <summary>
		/// Store is built only after fileName and Host are assigned, because Store.a receives both
		/// of them; IsActive is set last.
		/// </summary>
		public SaveSlot(DeviceProfile aa, MainMenuScreen ab, UserFileManager ac, string ad, string ae, string af, uint ag, object ah)
		{
			deviceProfile = aa;
			mainMenu = ab;
			Host = ac;
			fileName = ad;
			displayName = ae;
			SetUserId(GenerateUserId());
			Title = af;
			runCounter = ag;
			extraData = ah;
			Store = new PlayerOptions(deviceProfile, mainMenu);
			Store?.a(fileName, Host);
			IsActive = true;
		}

		/// <summary>
		/// When ab is false the names and title are kept. The user id is replaced only if the
		/// loaded value passes IsValidUserId, so 0 or 40000 leave the current id in place.
		/// </summary>
		internal void ApplyUserFileData(UserFileManager.UserFileData aa, bool ab)
		{
			gameVersion = aa.GameVersion;
			fileVersion = aa.FileVersion;
			if (ab)
			{
				fileName = aa.GetName();
				displayName = aa.GetDisplayName();
				Title = aa.GetCountryCode();
			}
			runCounter = aa.RunCounter;
			extraData = aa.ExtraData;
			TrySetLargeUserId(aa.UserIdLarge);
		}

		public static ushort GenerateUserId()
		{
			return (ushort)CoreHelpers.RandomBetween(1, 30000);
		}

		public bool TrySetUserId(ushort aa)
		{
			if (!IsValidUserId(aa))
			{
				return false;
			}
			SetUserId(aa);
			return true;
		}

		/// <summary>
		/// Values above 30000 are rejected before the cast, so the cast to ushort never truncates;
		/// 70000 returns false and the id is unchanged.
		/// </summary>
		public bool TrySetLargeUserId(uint aa)
		{
			if (!IsValidUserId(aa))
			{
				return false;
			}
			SetUserId((ushort)aa);
			return true;
		}

		/// <summary>
		/// Returns false for anything outside 1 to 30000 and logs which bound was crossed, unless
		/// ab is false.
		/// </summary>
		public static bool IsValidUserId(uint aa, bool ab = true)
		{
			if (aa < 1)
			{
				if (ab)
				{
					Logger.h(string.Format(StringTable.GetString24(), aa, 1));
				}
				return false;
			}
			if (aa > 30000)
			{
				if (ab)
				{
					Logger.h(string.Format(StringTable.GetString25(), aa, 30000));
				}
				return false;
			}
			return true;
		}

		public void SetFileName(string aa)
		{
			fileName = aa;
		}

		public void SetDisplayName(string aa)
		{
			displayName = aa;
		}

		/// <summary>
		/// With aa set, this falls back to fileName when CardUtil.a rejects displayName; with aa
		/// false, displayName is returned as it is.
		/// </summary>
		public string GetResolvedName(bool aa = true)
		{
			if (aa && !CardUtil.a(displayName))
			{
				return fileName;
			}
			return displayName;
		}

		public string A(bool aa) => GetResolvedName(aa);

		public string GetFileName()
		{
			return fileName;
		}

		public string B() => GetFileName();

		public DeviceProfile GetLayout()
		{
			if (deviceProfile == null)
			{
				Logger.L();
			}
			return deviceProfile;
		}

		public PlayerOptions GetStore()
		{
			return Store;
		}

		public string ResolvePath(string aa = null)
		{
			if (Host == null)
			{
				Logger.R();
				return null;
			}
			return Host.GetFilePath(GetFileName(), aa);
		}

		/// <summary>
		/// The title is stored both here and in Store; an inactive slot, a fileName rejected by
		/// CardUtil.A or a missing Host refuses it first.
		/// </summary>
		public bool TrySetTitle(string aa)
		{
			if (!IsActive || CardUtil.A(fileName) || Host == null)
			{
				Logger.R();
				return false;
			}
			if (CardUtil.A(aa))
			{
				Logger.K();
				return false;
			}
			Title = aa;
			Store?.A(aa);
			return true;
		}

		public bool CanSave()
		{
			if (IsActive && Store != null)
			{
				return Store.a(GetResolvedName(), GetFileName(), Host);
			}
			return false;
		}

		/// <summary>
		/// A second call only logs; IsActive stays false.
		/// </summary>
		public void Close()
		{
			if (!IsActive)
			{
				Logger.h(StringTable.GetString26());
			}
			else
			{
				IsActive = false;
			}
		}
	}
}
