using System;
using Newtonsoft.Json.Linq;
using ProtoBuf;

namespace App.Chat
{
	/// <summary>
	/// Manages the local user profile files: creating, loading, saving, renaming and deleting them.
	/// </summary>
	public class UserFileManager
	{
		/// <summary>
		/// Factory delegate for building a profile; it receives the manager, the storage handle and
		/// the profile name and suffix.
		/// </summary>
		public delegate bool ProfileFactory(global::Layouts.DeviceProfile deviceProfile, global::App.Display.MainMenuScreen menuScreen, UserFileManager manager, global::App.Packing.ViewHandle storage, string name, string suffix);

		/// <summary>
		/// Delegate for running an additional operation after a user profile has been deleted.
		/// </summary>
		public delegate void SelectionChangedHandler(string name, bool permanent);

		/// <summary>
		/// Delegate for running an additional operation after the files of a user profile have been renamed.
		/// </summary>
		public delegate void RenamedHandler(string folder, string oldName, string newName);

		/// <summary>
		/// Raised when a profile changes, with its name and a boolean flag.
		/// </summary>
		public delegate void ProfileChangedHandler(string name, bool value);

		/// <summary>
		/// Called after a slot has been saved or set up; SetupSlot passes created as true and flag
		/// as false.
		/// </summary>
		public delegate bool SlotSavedHandler(global::App.Chat.SaveSlot slot, bool created, bool flag);

		public delegate void ResetHandler();

		public const string UserFileExtension = ".usn";

		public const string RecordFileExtension = ".usr";

		public const string StatePrefix = "_ST_";
		/// <summary>
		/// A null constant, so any use of it as a profile name fails the null checks in the path
		/// and load methods.
		/// </summary>
		public const string NullName = null;
		private global::Layouts.DeviceProfile deviceProfile;
		private global::App.Display.MainMenuScreen menuScreen;
		private float fileVersion;
		/// <summary>
		/// Storage mode: 0 reads and writes only through ResourceBinder, above 0 uses
		/// PrimaryStorage, and 2 also falls back to ResourceBinder when a primary read fails.
		/// </summary>
		private sbyte storageMode;
		internal global::App.Packing.ViewHandle PrimaryStorage;
		internal global::App.Packing.ViewHandle SecondaryStorage;
		internal ResetHandler OnReset;
		private Type extraDataType;
		/// <summary>
		/// When false, an invalid profile file makes a load fail; when true, the file is rebuilt
		/// with a new user id instead. SetupSlot clears it for its own loads and restores it
		/// afterwards.
		/// </summary>
		private bool suppressed;
		private SelectionChangedHandler onDeleted;
		private ProgressData progress;
		public ProfileFactory Factory;
		public string ProfileName;
		public string ProfileSuffix;
		public SlotSavedHandler OnSlotSaved;
		public ProfileChangedHandler OnProfileChanged;
		private event RenamedHandler renamed;

		public void AddRenamedHandler(RenamedHandler handler)
		{
			this.renamed += handler;
		}

		public void RemoveRenamedHandler(RenamedHandler handler)
		{
			this.renamed -= handler;
		}

		public UserFileManager(global::Layouts.DeviceProfile deviceProfile, global::App.Display.MainMenuScreen menuScreen, float fileVersion, sbyte storageMode, global::App.Packing.ViewHandle primaryStorage, global::App.Packing.ViewHandle secondaryStorage, ResetHandler onReset, Type extraDataType, SelectionChangedHandler onDeleted, ProfileFactory factory, string profileName, string profileSuffix, SlotSavedHandler onSlotSaved, ProfileChangedHandler onProfileChanged)
		{
			this.deviceProfile = deviceProfile;
			this.menuScreen = menuScreen;
			this.fileVersion = fileVersion;
			this.storageMode = storageMode;
			this.PrimaryStorage = primaryStorage;
			this.SecondaryStorage = secondaryStorage;
			this.OnReset = onReset;
			this.extraDataType = extraDataType;
			this.onDeleted = onDeleted;
			this.Factory = factory;
			this.ProfileName = profileName;
			this.ProfileSuffix = profileSuffix;
			this.OnSlotSaved = onSlotSaved;
			this.OnProfileChanged = onProfileChanged;

			// Any nonzero storage mode depends on PrimaryStorage, so construction fails early when
			// that storage is missing or its check returns false, rather than failing later on the
			// first load or save.
			if (this.storageMode > 0)
			{
				if (this.PrimaryStorage?.A() != true)
				{
					throw new Exception(StringResources.StringTable.GetString27());
				}
			}

			// Progress is read once here; a missing or unreadable file leaves progress null until
			// GetProgress(true) creates it.
			this.LoadProgress();
		}

		/// <summary>
		/// Creates a new user profile and saves its file.
		/// </summary>
		/// <param name="name">The user name the profile is to be registered under.</param>
		/// <returns>Returns the save slot for the registered user, or null if it could not be created.</returns>
		public global::App.Chat.SaveSlot CreateSlot(string name, string displayName, string countryCode)
		{
			// Names over 20 characters or country codes over 3 are rejected here because
			// UserFileData would otherwise cut them short when it stores them.
			if (name == null || name.Length > 20 || countryCode == null || countryCode.Length > 3)
			{
				global::App.Packing.Logger.h(StringResources.StringTable.GetString28());
				return null;
			}

			// The old edition's settings file, where there is one, becomes the new profile.
			if (this.Factory != null && this.Factory(this.deviceProfile, this.menuScreen, this, this.PrimaryStorage, this.GetFilePath(name, this.ProfileName), this.GetFilePath(name, this.ProfileSuffix)) && this.TryLoadProfile(name, displayName, false, out _, out _, out _, out global::App.Chat.SaveSlot imported))
				return imported;
			// A new slot starts with a run counter of 0 and no extra data.
			global::App.Chat.SaveSlot slot = new global::App.Chat.SaveSlot(this.deviceProfile, this.menuScreen, this, name, displayName, countryCode, 0, null);

			// The file is written at once with the game version stamped, so a slot is only
			// returned once it exists on disk.
			if (!this.SaveSlot(slot, true, true))
			{
				global::App.Packing.Logger.h(StringResources.StringTable.GetString29());
				return null;
			}

			return slot;
		}

		/// <summary>
		/// Checks if a user profile file exists.
		/// </summary>
		/// <param name="name">The user name that is to be checked.</param>
		/// <returns>Returns a boolean for whether a profile file exists under this user name.</returns>
		public bool DeleteProfile(string name)
		{
			// In spite of its name, this method only checks whether the profile file exists and
			// never deletes anything.
			if (global::App.Packing.CardUtil.A(name))
			{
				global::App.Packing.Logger.h(StringResources.StringTable.GetString30());
				return false;
			}

			string path = this.GetFilePath(name, null, false, false);
			if (global::App.Packing.CardUtil.A(path))
			{
				return false;
			}

			return global::App.Packing.ResourceBinder.b(null, path, false);
		}

		/// <summary>
		/// Loads a user profile file and prepares a save slot from it.
		/// </summary>
		/// <param name="name">The user name to load the profile file of. User names cannot be more than 20 characters.</param>
		/// <param name="displayName">The display name used if the profile has to be created anew.</param>
		/// <param name="checkOnly">Set to true to only check the profile file without creating a save slot; a missing profile is then not reported.</param>
		/// <param name="countryCode">Returns the country code stored in the profile.</param>
		/// <param name="failed">Returns true if the profile file was invalid and could not be recreated.</param>
		/// <param name="recreated">Returns true if the profile file was invalid and has been created anew.</param>
		/// <param name="slot">Returns the prepared save slot, or null if none was prepared.</param>
		/// <returns>Returns true if the profile was loaded, or checked when checkOnly is set.</returns>
		public bool TryLoadProfile(string name, string displayName, bool checkOnly, out string countryCode, out bool failed, out bool recreated, out global::App.Chat.SaveSlot slot)
		{
			countryCode = null;
			failed = false;
			recreated = false;
			slot = null;

			// The null check comes first so a null name is reported before any other name check
			// runs.
			if (name == null || global::App.Packing.CardUtil.A(name))
			{
				global::App.Packing.Logger.h(StringResources.StringTable.GetString30());
				return false;
			}

			// A missing file is normal when only checking, so it is logged only when a full load
			// was asked for.
			if (!this.DeleteProfile(name))
			{
				if (!checkOnly)
				{
					global::App.Packing.Logger.h(StringResources.StringTable.GetString31() + name + StringResources.StringTable.GetString32());
				}
				return false;
			}

			string path = this.GetFilePath(name, null, false, false);
			if (global::App.Packing.CardUtil.A(path))
			{
				return false;
			}

			bool recreate = false;

			UserFileData data = null;

			bool invalid = false;

			if (this.storageMode > 0)
			{
				bool loaded;

				// In the primary storage path, a null result and a false loaded flag both count as
				// a failed read.
				data = this.PrimaryStorage.A<UserFileData>(null, path, out loaded);

				if (data == null || !loaded)
				{
					if (this.storageMode == 2)
					{
						data = global::App.Packing.ResourceBinder.A<UserFileData>(null, path, out loaded);
						if (data == null || !loaded)
						{
							invalid = true;
						}
					}
					else
					{
						invalid = true;
					}
				}
			}
			else
			{
				bool loaded;

				data = global::App.Packing.ResourceBinder.A<UserFileData>(null, path, out loaded);

				if (data == null || !loaded)
				{
					invalid = true;
				}
			}

			// A version mismatch is an exact float comparison, so any stored version that differs
			// from the current one marks the file invalid, whether it is older or newer.
			if (!invalid && data.FileVersion != this.fileVersion)
			{
				global::App.Packing.Logger.D(StringResources.StringTable.GetString33() + data.FileVersion.ToString() + StringResources.StringTable.GetString34() + this.fileVersion.ToString() + StringResources.StringTable.GetString35() + name + StringResources.StringTable.GetString36());

				invalid = true;
			}

			// A stored user id that fails validation also makes the file invalid, so a corrupt id
			// is never put into a slot.
			if (!invalid && !global::App.Chat.SaveSlot.IsValidUserId(data.UserIdLarge, true))
			{
				global::App.Packing.Logger.D(StringResources.StringTable.GetString37() + data.UserIdLarge.ToString() + StringResources.StringTable.GetString35() + name + StringResources.StringTable.GetString36());

				invalid = true;
			}

			if (invalid)
			{
				// Unless suppression is on, an invalid file is reported through failed and the
				// load stops here. With suppression on, loading goes on with fresh data under the
				// same name.
				if (!this.suppressed)
				{
					global::App.Packing.Logger.h(StringResources.StringTable.GetString38() + name + StringResources.StringTable.GetString39());
					failed = true;
					return false;
				}
				global::App.Packing.Logger.D(StringResources.StringTable.GetString40() + name + StringResources.StringTable.GetString41());

				recreate = true;
				recreated = true;
			}

			if (recreate)
			{
				// The rebuilt data gets a fresh user id and a run counter of 0, and the country
				// code comes from the menu overlay instead of the lost file.
				data = new UserFileData()
				{
					FileVersion = this.fileVersion,
					UserIdLarge = global::App.Chat.SaveSlot.GenerateUserId(),
					RunCounter = 0,
					ExtraData = null
				};
				data.SetName(name);
				data.SetDisplayName(displayName);
				data.SetCountryCode(this.menuScreen.Overlay.c());

				global::App.Packing.Logger.g(StringResources.StringTable.GetString42());
			}

			else if (data.ExtraData != null)
			{
				try
				{
					// The JSON reader returns extra data as a JObject, so it is turned into the
					// configured type here. If that fails, the error is logged and the raw JObject
					// is kept.
					data.ExtraData = ((JObject)data.ExtraData).ToObject(this.extraDataType);
				}
				catch (Exception ex)
				{
					global::App.Packing.Logger.A(ex, null);
				}
			}

			countryCode = data.GetCountryCode();
			// In check mode the country code is filled in, but no slot is built and nothing is
			// written.
			if (checkOnly)
			{
				return true;
			}

			slot = new global::App.Chat.SaveSlot(this.deviceProfile, this.menuScreen, this, data.GetName(), data.GetDisplayName(), data.GetCountryCode(), data.RunCounter, data.ExtraData);
			// The loaded slot is saved right away without updating the game version, so a rebuilt
			// file is written back and the current file version is stamped in.
			slot.ApplyUserFileData(data, false);

			if (!this.SaveSlot(slot, false, false))
			{
				slot = null;
				return false;
			}

			return true;
		}

		public bool A(global::App.Chat.SaveSlot slot, bool updateGameVersion, bool isNew = false) => this.SaveSlot(slot, updateGameVersion, isNew);

		/// <summary>
		/// Saves the profile file of a save slot.
		/// </summary>
		/// <param name="slot">The save slot to be saved.</param>
		/// <param name="updateGameVersion">Set to true to store the current game version in the save slot before saving.</param>
		/// <returns>Returns false if the save slot is not active, its name is not acceptable or the file could not be written.</returns>
		public bool SaveSlot(global::App.Chat.SaveSlot slot, bool updateGameVersion, bool isNew = false)
		{
			if (slot == null)
			{
				global::App.Packing.Logger.h(StringResources.StringTable.GetString19());
				return false;
			}

			if (!slot.IsActive)
			{
				global::App.Packing.Logger.h(StringResources.StringTable.GetString43());
				return false;
			}

			string reason;
			// The file name must pass the same checks as a chosen name, with a limit of 20, so it
			// must be shorter than 20 characters.
			if (!UserFileManager.ValidateName(slot.GetFileName(), 20, this.deviceProfile.YN, out reason, false))
			{
				global::App.Packing.Logger.h(StringResources.StringTable.GetString44() + reason + StringResources.StringTable.GetString36());
				return false;
			}

			// The linked name is only read when the store reports itself ready. If it differs from
			// the file name, the profile is renamed to match, but only for one account type; for
			// any other type the mismatch is just logged.
			string linkedName = slot.Store?.e() ?? false ? slot.Store.a()?.BwR : null;
			if (global::App.Packing.CardUtil.a(linkedName) && !global::App.Packing.CardUtil.A(linkedName, slot.GetFileName()))
			{
				if (slot.Store.a().BwT == global::App.Display.PlayerOptions.ctl.BXL)
				{
					// The slot takes the new name only when the file rename worked, so the slot
					// and the file name stay in step.
					if (this.RenameProfile(slot.GetFileName(), slot.Store.a().BwR))
					{
						slot.SetFileName(slot.Store.a().BwR);
						slot.SetDisplayName(slot.Store.a().BwR);

						if (slot.Store.a().Bws != null && global::App.Packing.CardUtil.a(slot.Store.a().Bws.Bww))
						{
							slot.Title = slot.Store.a().Bws.Bww;
						}
					}
				}
				else
				{
					global::App.Packing.Logger.g(string.Format(StringResources.StringTable.GetString45(), slot.Store.a().BwR, slot.GetFileName(), slot.Store.a().BwT));
				}
			}

			// The path is built after any rename, so the data is written under the current file
			// name.
			string path = this.GetFilePath(slot.GetFileName(), null, true, false);
			if (path == null)
			{
				global::App.Packing.Logger.h(StringResources.StringTable.GetString46() + slot.GetFileName() + StringResources.StringTable.GetString39());
				return false;
			}

			if (updateGameVersion)
			{
				slot.gameVersion = this.menuScreen.Delay;
			}

			// The current file version is always stamped before saving, so the next load does not
			// reject the file for a version mismatch.
			slot.fileVersion = this.fileVersion;

			UserFileData data = new UserFileData()
			{
				FileVersion = slot.fileVersion,
				GameVersion = slot.gameVersion,
				UserIdLarge = slot.GetUserId(),
				RunCounter = slot.runCounter
			};

			data.SetName(slot.GetFileName());
			data.SetDisplayName(slot.GetResolvedName(false));
			data.SetCountryCode(slot.Title);
			data.ExtraData = slot.extraData;

			bool saved = true;
			if (this.storageMode > 0)
			{
				if (!this.PrimaryStorage.a<UserFileData>(null, path, data))
				{
					saved = false;
				}
			}
			else if (!global::App.Packing.ResourceBinder.A<UserFileData>(null, path, data))
			{
				saved = false;
			}

			if (!saved)
			{
				// When a write fails, the file at that path is deleted, so a part-written profile
				// is not left for the next load to read.
				global::App.Packing.ResourceBinder.G(path, true);
				return false;
			}

			// Called only after a successful write.
			slot.CanSave();
			this.menuScreen.Module.SetLastUser(slot.GetFileName(), true, false);
			return true;
		}

		/// <summary>
		/// Gets the file path of a user profile within the user profile storage folder.
		/// </summary>
		/// <param name="name">The user account name.</param>
		/// <param name="fileName">An optional file name or extension used instead of the default profile extension.</param>
		/// <param name="forWrite">Set to true when the path is used for writing the file; passed on to the storage folder lookup.</param>
		/// <param name="reserved">Passed on to the storage folder lookup.</param>
		public string GetFilePath(string name, string fileName = null, bool forWrite = false, bool reserved = false)
		{
			if (name == null || global::App.Packing.CardUtil.A(name))
			{
				global::App.Packing.Logger.h(StringResources.StringTable.GetString30());
				return null;
			}

			// A name must be 20 characters or fewer to get a path; longer names give null, and
			// callers treat that as failure.
			if (global::App.Packing.CardUtil.A(name) || name.Length > 20)
			{
				global::App.Packing.Logger.h(StringResources.StringTable.GetString47());
				return null;
			}

			// A given fileName is made to start with the table separator, so both an extension and
			// one that already has the separator give the same path.
			if (global::App.Packing.CardUtil.a(fileName) && !fileName.StartsWith(StringResources.StringTable.GetString39()))
			{
				fileName = StringResources.StringTable.GetString39() + fileName;
			}

			if (global::App.Packing.CardUtil.a(fileName))
			{
				return this.GetBasePath(forWrite, reserved) + StringResources.StringTable.GetString48() + name + fileName;
			}
			return this.GetBasePath(forWrite, reserved) + StringResources.StringTable.GetString48() + name + StringResources.StringTable.GetString49();
		}

		/// <summary>
		/// Gets the path of the user profile storage folder.
		/// </summary>
		/// <param name="forWrite">Set to true when the path is used for writing files; passed on to the storage folder lookup.</param>
		/// <param name="reserved">Not used.</param>
		public string GetBasePath(bool forWrite, bool reserved = false)
		{
			return this.deviceProfile.a(StringResources.StringTable.GetString50(), forWrite);
		}

		/// <summary>
		/// Deletes a user profile and the files belonging to it.
		/// </summary>
		/// <param name="name">The user name for the profile to be deleted.</param>
		/// <param name="permanent">Set to true if the profile should be permanently deleted. Set to false if it should be soft deleted.</param>
		/// <returns>Returns true if the profile existed and was deleted.</returns>
		public bool RemoveProfile(string name, bool permanent)
		{
			if (global::App.Packing.CardUtil.A(name))
			{
				global::App.Packing.Logger.h(StringResources.StringTable.GetString30());
				return false;
			}

			string path = this.GetFilePath(name, null, false, false);
			if (global::App.Packing.CardUtil.A(path))
			{
				return false;
			}

			if (!global::App.Packing.ResourceBinder.b(null, path, false))
			{
				global::App.Packing.Logger.h(StringResources.StringTable.GetString51() + name + StringResources.StringTable.GetString52());
				return false;
			}

			// Which branch runs depends on AppEnvironment; the non-permanent path outside it
			// removes every file that belongs to the profile, not just the main file.
			if (global::App.Packing.AppEnvironment.f())
			{
				if (permanent)
				{
					global::App.Packing.Logger.f(StringResources.StringTable.GetString53() + name);
					global::App.Packing.ResourceBinder.A(null, path, true);
				}
				else
				{
					global::App.Packing.Logger.f(StringResources.StringTable.GetString54() + name);
					global::App.Packing.ResourceBinder.a(null, path, true);
				}
			}
			else
			{
				if (permanent)
				{
					global::App.Packing.Logger.f(StringResources.StringTable.GetString55() + name);
					global::App.Packing.ResourceBinder.G(path, true);
				}
				else
				{
					global::App.Packing.Logger.f(StringResources.StringTable.GetString56() + name);

					string folder = this.GetBasePath(false, false);
					if (global::App.Packing.CardUtil.A(folder))
					{
						return false;
					}

					global::App.Packing.DirectoryReader reader = new global::App.Packing.DirectoryReader();
					if (!reader.A(folder, (global::App.Packing.DirectoryReader.czj)null, true))
					{
						return false;
					}

					if (!reader.B())
					{
						reader.c();
						return false;
					}

					int nameLength = name.Length;

					string entry = reader.b();
					while (entry != null && global::App.Packing.CardUtil.a(entry))
					{
						// A file is matched when its name starts with the profile name followed
						// right away by a dot, so one profile's name does not match a longer name
						// that only shares its start.
						if (entry.Length > nameLength && global::App.Packing.CardUtil.A(entry.Substring(0, nameLength), name.Substring(0, nameLength)) && entry[nameLength] == '.')
						{
							global::App.Packing.ResourceBinder.G(folder + StringResources.StringTable.GetString48() + entry, true);
						}

						entry = reader.b();
					}

					reader.C();
					reader.c();
				}
			}

			// Runs only after a successful delete, with the same name and permanent flag.
			this.onDeleted?.Invoke(name, permanent);

			return true;
		}

		private bool RenameProfile(string oldName, string newName)
		{
			if (global::App.Packing.CardUtil.A(oldName) || global::App.Packing.CardUtil.A(newName))
			{
				global::App.Packing.Logger.K(null);
				return false;
			}

			// Renaming to the same name is refused, so the loop below never deletes a file and
			// then moves it onto itself.
			if (global::App.Packing.CardUtil.A(oldName, newName))
			{
				global::App.Packing.Logger.h(StringResources.StringTable.GetString57());
				return false;
			}

			string oldPath = this.GetFilePath(oldName, null, false, false);
			if (global::App.Packing.CardUtil.A(oldPath))
			{
				return false;
			}

			if (!global::App.Packing.ResourceBinder.h(oldPath, false))
			{
				global::App.Packing.Logger.h(StringResources.StringTable.GetString58() + newName + StringResources.StringTable.GetString52());
				return false;
			}

			string newPath = this.GetFilePath(newName, null, false, false);
			if (global::App.Packing.CardUtil.A(newPath))
			{
				return false;
			}

			// The rename is refused when a profile file already exists under the new name, so
			// another profile is not overwritten.
			if (global::App.Packing.ResourceBinder.h(newPath, false))
			{
				global::App.Packing.Logger.h(StringResources.StringTable.GetString59() + newName + StringResources.StringTable.GetString60());
				return false;
			}

			global::App.Packing.Logger.f(StringResources.StringTable.GetString61() + oldName + StringResources.StringTable.GetString62() + newName + StringResources.StringTable.GetString63());

			string folder = this.GetBasePath(false, false);
			if (global::App.Packing.CardUtil.A(folder))
			{
				return false;
			}

			int movedCount = 0;

			global::App.Packing.DirectoryReader reader = new global::App.Packing.DirectoryReader();
			if (reader.A(folder, (global::App.Packing.DirectoryReader.czj)null, true))
			{
				if (reader.B())
				{
					int nameLength = oldName.Length;

					string entry = reader.b();
					while (global::App.Packing.CardUtil.a(entry))
					{
						if (entry.Length > nameLength && global::App.Packing.CardUtil.A(entry.Substring(0, nameLength), oldName.Substring(0, nameLength)) && entry[nameLength] == '.')
						{
							string extension = global::App.Packing.PathHelper.a(entry, true);
							if (global::App.Packing.CardUtil.a(extension))
							{
								string source = folder + StringResources.StringTable.GetString48() + oldName + StringResources.StringTable.GetString39() + extension;
								string target = folder + StringResources.StringTable.GetString48() + newName + StringResources.StringTable.GetString39() + extension;

								global::App.Packing.Logger.G(source + StringResources.StringTable.GetString64() + target);

								// A stray target is only deleted when its source still exists, so
								// a file with nothing to replace it is not lost.
								if (global::App.Packing.ResourceBinder.h(target, false) && global::App.Packing.ResourceBinder.h(source, false))
								{
									global::App.Packing.ResourceBinder.G(target, true);
								}

								if (global::App.Packing.ResourceBinder.a(source, target))
								{
									movedCount++;
								}
							}
						}

						entry = reader.b();
					}

					reader.C();
				}
				reader.c();
			}

			// Reports failure if no file was moved, and then the rename handlers are not called.
			if (movedCount == 0)
			{
				global::App.Packing.Logger.h(StringResources.StringTable.GetString65() + oldName + StringResources.StringTable.GetString66() + newName + StringResources.StringTable.GetString67());
				return false;
			}

			this.renamed?.Invoke(folder, oldName, newName);
			return true;
		}

		public bool SetupSlot(string name, string previousName, global::App.Display.PlayerOptions.ctl accountType, string accountId, string firstKey, string secondKey, string countryCode, string extra, sbyte flags, global::CardGame.PageRequest request)
		{
			if (global::App.Packing.CardUtil.A(name) || (global::App.Packing.CardUtil.A(secondKey) && global::App.Packing.CardUtil.A(firstKey)) || request == null)
			{
				global::App.Packing.Logger.K(null);
				return false;
			}

			if (global::App.Packing.CardUtil.A(countryCode))
			{
				global::App.Packing.Logger.g(StringResources.StringTable.GetString68());
			}

			string path = this.GetFilePath(name, null, false, false);
			if (global::App.Packing.CardUtil.A(path))
			{
				return false;
			}

			if (global::App.Packing.Logger.DebugEnabled)
			{
				if (global::App.Packing.CardUtil.a(previousName))
				{
					global::App.Packing.Logger.f(StringResources.StringTable.GetString69() + previousName + StringResources.StringTable.GetString70() + name + StringResources.StringTable.GetString63());
				}
				else
				{
					global::App.Packing.Logger.f(StringResources.StringTable.GetString69() + name + StringResources.StringTable.GetString39());
				}
			}

			// If the new name already has a file and belongs to someone other than the previous
			// name, the request is shown a message and setup stops rather than take over that
			// profile.
			if (global::App.Packing.ResourceBinder.h(path, false) && global::App.Packing.CardUtil.a(previousName) && !global::App.Packing.CardUtil.A(name, previousName))
			{
				request.ap();

				request.A(name, StringResources.StringTable.GetString71(), 3d, false);

				return false;
			}

			global::App.Chat.SaveSlot slot = null;

			bool previousSuppressed = this.suppressed;
			this.suppressed = false;

			bool previousFailed;
			// The previous name is tried first. It is only loaded fully when the check passes; the
			// non-short-circuit | means a failed load always drops the slot.
			if (global::App.Packing.CardUtil.a(previousName) && this.TryLoadProfile(previousName, previousName, true, out _, out _, out _, out _) && !this.TryLoadProfile(previousName, previousName, false, out _, out previousFailed, out _, out slot) | previousFailed)
			{
				slot = null;
			}

			bool currentFailed;
			// The new name is tried only if no slot came from the previous name.
			if (slot == null && this.TryLoadProfile(name, name, true, out _, out _, out _, out _) && !this.TryLoadProfile(name, name, false, out _, out currentFailed, out _, out slot) | currentFailed)
			{
				slot = null;
			}

			this.suppressed = previousSuppressed;

			// When neither profile loaded, the files for both names are soft-deleted before a
			// fresh slot is made.
			if (slot == null)
			{
				if (global::App.Packing.ResourceBinder.h(path, false))
				{
					this.RemoveProfile(name, false);
				}

				if (global::App.Packing.CardUtil.a(previousName))
				{
					this.RemoveProfile(previousName, false);
				}
			}

			// An inactive slot is also replaced, because SaveSlot refuses inactive slots.
			if (slot == null || !slot.IsActive)
			{
				slot = this.CreateSlot(name, name, countryCode);

				if (slot == null)
				{
					return false;
				}
			}

			if (slot.Store != null)
			{
				slot.Store.A(accountType, name, accountId, firstKey, secondKey, countryCode, extra, flags);
			}
			else
			{
				global::App.Packing.Logger.M(null);
			}

			this.OnSlotSaved?.Invoke(slot, true, false);
			return true;
		}

		public void SetSuppressed(bool value = true)
		{
			this.suppressed = value;
		}

		/// <summary>
		/// Determines if a user account name is acceptable for a user profile, and outputs the reason if it is not.
		/// </summary>
		/// <param name="name">The user account name to assess.</param>
		/// <param name="maxLength">The name must be shorter than this number of characters.</param>
		/// <param name="font">An optional font whose check can reject the name.</param>
		/// <param name="reason">If the name is not acceptable, returns the reason why.</param>
		/// <param name="allowPartial">Set to true if an empty name or a name ending in a space or a hyphen should not be rejected for that reason.</param>
		/// <returns>Returns true if the user account name is acceptable.</returns>
		public static bool ValidateName(string name, int maxLength, global::App.Display.Font font, out string reason, bool allowPartial = false)
		{
			// An empty name with allowPartial set is accepted, but the reason is still filled in.
			if (name == null)
			{
				reason = StringResources.StringTable.GetString72();
				return false;
			}

			int length = name.Length;

			if (length == 0)
			{
				reason = StringResources.StringTable.GetString73();
				if (allowPartial)
				{
					return true;
				}
				return false;
			}

			// The length must be strictly below maxLength, so with 20 the longest name allowed is
			// 19 characters.
			if (length >= maxLength)
			{
				reason = StringResources.StringTable.GetString74();
				return false;
			}

			for (int i = 0; i < length; i++)
			{
				// Only letters, digits, spaces and hyphens are allowed.
				if (!char.IsLetterOrDigit(name[i]) && name[i] != ' ' && name[i] != '-')
				{
					reason = StringResources.StringTable.GetString75();
					return false;
				}
			}

			// A leading space or hyphen is rejected even when allowPartial is set.
			if (name[0] == ' ' || name[0] == '-')
			{
				reason = StringResources.StringTable.GetString76();
				return false;
			}

			if (!allowPartial)
			{
				if (name[length - 1] == ' ' || name[length - 1] == '-')
				{
					reason = StringResources.StringTable.GetString77();
					return false;
				}
			}

			if (length >= 2)
			{
				// Two separators in a row in any mix are rejected; for example "A -B" fails.
				for (int i = 0; i < length - 1; i++)
				{
					if (name[i] == ' ' || name[i] == '-')
					{
						if (name[i + 1] == ' ' || name[i + 1] == '-')
						{
							reason = StringResources.StringTable.GetString78();
							return false;
						}
					}
				}
			}

			// A name is rejected if the containment check finds any blocked word in it.
			string[] blockedWords = new string[]{ StringResources.StringTable.GetString79(), StringResources.StringTable.GetString80(), StringResources.StringTable.GetString81(), StringResources.StringTable.GetString82(), StringResources.StringTable.GetString83(), StringResources.StringTable.GetString84(), StringResources.StringTable.GetString85() };
			for (int i = 0; i < blockedWords.Length; i++)
			{
				if (global::App.Packing.CardUtil.D(name, blockedWords[i]))
				{
					reason = StringResources.StringTable.GetString86();
					return false;
				}
			}

			int spaceCount = 0;
			for (int i = 0; i < length; i++)
			{
				if (name[i] == ' ')
				{
					spaceCount++;
				}
			}
			// Up to two spaces and, separately, up to two hyphens are allowed; for example "A B C"
			// passes and "A B C D" fails.
			if (spaceCount > 2)
			{
				reason = StringResources.StringTable.GetString87();
				return false;
			}

			int hyphenCount = 0;
			for (int i = 0; i < length; i++)
			{
				if (name[i] == '-')
				{
					hyphenCount++;
				}
			}
			if (hyphenCount > 2)
			{
				reason = StringResources.StringTable.GetString88();
				return false;
			}

			// The font check only runs when the font is given and returns data from a(true).
			if (font != null)
			{
				if (font.a(true) != null)
				{
					if (font.b(name))
					{
						global::App.Packing.Logger.B(StringResources.StringTable.GetString89() + name);
						reason = StringResources.StringTable.GetString90();
						return false;
					}
				}
			}

			reason = null;
			return true;
		}

		private bool LoadProgress()
		{
			this.progress = null;

			string path = this.GetProgressPath(false, false);

			if (!global::App.Packing.ResourceBinder.h(path, false))
			{
				return false;
			}

			// A file that exists but cannot be read still leaves progress null.
			this.progress = global::App.Packing.ResourceBinder.K<ProgressData>(path);
			if (this.progress == null)
			{
				return false;
			}

			return true;
		}

		public ProgressData a(bool create, bool logMissing = true) => this.GetProgress(create, logMissing);

		public bool a() => this.SaveProgress();

		/// <summary>
		/// Gets the progress data object.
		/// </summary>
		/// <param name="create">Set to true if the progress data should be created if it does not exist yet.</param>
		/// <param name="logMissing">Set to true to log an error if the progress data does not exist and is not created.</param>
		/// <returns>Returns the progress data, or null if it does not exist.</returns>
		public ProgressData GetProgress(bool create, bool logMissing = true)
		{
			if (this.progress == null)
			{
				if (create)
				{
					this.progress = new ProgressData();
				}
				else
				{
					if (logMissing)
					{
						global::App.Packing.Logger.L(null);
					}
					return null;
				}
			}

			return this.progress;
		}

		/// <summary>
		/// Saves the progress data file.
		/// </summary>
		/// <returns>Returns true if the progress data file was successfully saved.</returns>
		public bool SaveProgress()
		{
			if (this.progress == null)
			{
				global::App.Packing.Logger.L(null);
				return false;
			}

			if (!global::App.Packing.ResourceBinder.a<ProgressData>(this.GetProgressPath(false, false), this.progress))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Gets the path of the progress data file.
		/// </summary>
		private string GetProgressPath(bool forWrite = false, bool reserved = false)
		{
			return this.GetBasePath(forWrite, reserved) + StringResources.StringTable.GetString91();
		}

		[ProtoContract]
		public class ProgressData
		{
			/// <summary>
			/// Field number 1 is part of the stored format and must not be reused for anything
			/// else.
			/// </summary>
			[ProtoMember(1)]
			public bool IsUnlocked;

			public bool aun { get => IsUnlocked; set => IsUnlocked = value; }
		}

		/// <summary>
		/// The user data object structure that is serialized into the user profile files.
		/// </summary>
		internal class UserFileData
		{
			public float FileVersion;
			public float GameVersion;

			public uint UserIdLarge;
			public uint RunCounter;

			public string Name;
			public string DisplayName;
			public string CountryCode;

			public object ExtraData;

			public string GetName()
			{
				return this.Name;
			}

			public void SetName(string name)
			{
				// An empty name is stored as it is, after logging; only names longer than 20 are
				// cut short.
				if (global::App.Packing.CardUtil.A(name))
				{
					global::App.Packing.Logger.K(null);
					this.Name = name;
					return;
				}

				if (name.Length > 20)
				{
					global::App.Packing.Logger.h(StringResources.StringTable.Bty());
					this.Name = name.Substring(0, 20);
					return;
				}

				this.Name = name;
			}

			public string GetDisplayName()
			{
				return this.DisplayName;
			}

			public void SetDisplayName(string displayName)
			{
				if (global::App.Packing.CardUtil.A(displayName))
				{
					this.DisplayName = displayName;
					return;
				}

				if (displayName.Length > 20)
				{
					global::App.Packing.Logger.h(StringResources.StringTable.BtZ());
					this.DisplayName = displayName.Substring(0, 20);
					return;
				}

				this.DisplayName = displayName;
			}

			public string GetCountryCode()
			{
				return this.CountryCode;
			}

			public void SetCountryCode(string countryCode)
			{
				if (global::App.Packing.CardUtil.A(countryCode))
				{
					global::App.Packing.Logger.K(null);
					this.CountryCode = countryCode;
					return;
				}

				// Country codes are cut to 3 characters; for example "ABCD" is stored as "ABC".
				if (countryCode.Length > 3)
				{
					global::App.Packing.Logger.h(StringResources.StringTable.Btz());
					this.CountryCode = countryCode.Substring(0, 3);
					return;
				}

				this.CountryCode = countryCode;
			}
		}
	}
}
