using App.Chat;
using App.Packing;
using Layouts;
using StringResources;

namespace App.Display
{
    /// <summary>
    /// A profile's online account: its kind, name, id, country, extra data, flags and shown title,
    /// kept in the profile's account file (uR), and its two sign-in keys, kept apart in the key
    /// file (uS). Both are JSON, beside the profile (UserFileManager.GetFilePath).
    /// </summary>
    public class PlayerOptions
    {
        public enum ctl { Local, Guest, Registered, BXL = Registered }

        /// <summary>The result of signing in.</summary>
        public struct ctn
        {
            public bool SignedIn;
            public bool B() => SignedIn;
        }

        public class Details
        {
            public string Title;
            public string Bww { get => Title; set => Title = value; }
        }

        public class Account
        {
            public ctl Type;
            public string Name;
            public string DisplayName;
            public string Id;
            public string CountryCode;
            public string Extra;
            public sbyte Flags;
            public Details Details = new Details();
            public string BwR => Name;
            public ctl BwT => Type;
            public Details Bws => Details;
        }

        class Keys
        {
            public string First;
            public string Second;
        }

        public static readonly string AccountFile = StringTable.GetString109();
        public static readonly string KeyFile = StringTable.GetString110();
        public static string uR => AccountFile;
        public static string uS => KeyFile;

        Account account;
        Keys keys;
        DeviceProfile device;
        Presenter avatar;
        string profile;
        UserFileManager files;

        /// <summary>A store without an account; Load reads a profile's. (The device draws the avatar; the menu isn't needed.)</summary>
        public PlayerOptions(DeviceProfile device, MainMenuScreen menu)
        {
            this.device = device;
        }

        /// <summary>The profile's avatar, with the look saved in the account's extra data (the default look without one); made when first asked for.</summary>
        public Presenter GetAvatar() => avatar ??= MakeAvatar();
        public Presenter J() => GetAvatar();

        /// <summary>Makes the avatar again from the account's saved look.</summary>
        public void ReloadAvatar() => avatar = MakeAvatar();
        public void L() => ReloadAvatar();

        /// <summary>Lets the avatar go (the profile's game closed).</summary>
        public void ReleaseAvatar() => avatar = null;
        public void k() => ReleaseAvatar();

        Presenter MakeAvatar()
        {
            Presenter.Look look = new Presenter.Look();
            return new Presenter(device, CardUtil.a(account?.Extra) && look.Load(account.Extra) ? look : null, null);
        }

        /// <summary>Accounts are the platform's own (a console's): no sign-up in the game.</summary>
        public static bool UsesPlatformAccounts() => AppEnvironment.IsConsole();
        public static bool d() => UsesPlatformAccounts();

        /// <summary>Reads the account of the profile (none when its files are missing).</summary>
        public void Load(string profile, UserFileManager files)
        {
            this.profile = profile;
            this.files = files;
            account = ResourceBinder.LoadJson<Account>(null, files?.GetFilePath(profile, AccountFile), out _, false);
            keys = ResourceBinder.LoadJson<Keys>(null, files?.GetFilePath(profile, KeyFile), out _, false);
        }
        public void a(string profile, UserFileManager files) => Load(profile, files);
        /// <summary>Reads the files again.</summary>
        public void Refresh() => Load(profile, files);
        public void E() => Refresh();

        /// <summary>Writes the account (with the profile's shown name) beside the profile; true when there is none to write.</summary>
        public bool Save(string displayName, string profile, UserFileManager files)
        {
            if (account == null)
                return true;
            account.DisplayName = displayName;
            return ResourceBinder.SaveJson(null, files.GetFilePath(profile, AccountFile, true), account)
                && ResourceBinder.SaveJson(null, files.GetFilePath(profile, KeyFile, true), keys ?? new Keys());
        }
        public bool a(string displayName, string profile, UserFileManager files) => Save(displayName, profile, files);

        public void SetAccount(ctl type, string name, string id, string firstKey, string secondKey, string countryCode, string extra, sbyte flags)
        {
            account = new Account { Type = type, Name = name, Id = id, CountryCode = countryCode, Extra = extra, Flags = flags, Details = account?.Details ?? new Details() };
            keys = new Keys { First = firstKey, Second = secondKey };
        }
        public void A(ctl type, string name, string id, string firstKey, string secondKey, string countryCode, string extra, sbyte flags) => SetAccount(type, name, id, firstKey, secondKey, countryCode, extra, flags);

        /// <summary>The title shown with the account.</summary>
        /// <summary>Keeps the avatar's look (its saved text) with the platform account, then calls done.</summary>
        public void PublishLook(CardGame.PageRequest view, string look, System.Action done)
        {
            if (account != null)
                account.Extra = look;
            done?.Invoke();
        }
        public void A(CardGame.PageRequest view, string look, System.Action done) => PublishLook(view, look, done);

        public void SetTitle(string title)
        {
            if (account != null)
                account.Details.Title = title;
        }
        public void A(string title) => SetTitle(title);

        public Account GetAccount() => account;
        public Account a() => GetAccount();
        /// <summary>The profile has an account with a sign-in key.</summary>
        public bool HasAccount() => account != null && CardUtil.a(account.Name) && (CardUtil.a(keys?.First) || CardUtil.a(keys?.Second));
        public bool e() => HasAccount();

        /// <summary>
        /// Signs in with the saved keys (useSaved); name gets the account's name. Null when the
        /// profile has no account (logged unless quiet).
        /// </summary>
        public ctn? SignIn(bool useSaved, ref string name, bool quiet)
        {
            if (!HasAccount())
            {
                if (!quiet)
                    Logger.Warn("no account to sign in with");
                return null;
            }
            name = account.Name;
            return new ctn { SignedIn = useSaved };
        }
        public ctn? A(bool useSaved, ref string name, bool quiet) => SignIn(useSaved, ref name, quiet);
    }
}
