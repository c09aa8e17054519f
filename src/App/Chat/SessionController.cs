/*
 * Creates one AvatarEditorScreen in the constructor, exposes it through a getter that asserts it
 * is set, and passes it with a shared static key to the host context's InitLogin when Validate is
 * called.
 */
using App.Layouts2;
using App.Packing;
using CardGame;
using Layouts;
using StringResources;

namespace App.Chat
{
    /// <summary>Holds the editor screen session and registers it with the host.</summary>
    public class SessionController
    {
        /// <summary>
        /// Set only in the constructor, after asserting it is not null. Validate relies on it.
        /// </summary>
        private HostContext m_hostContext;

        public AvatarEditorScreen Session;

        public static readonly ActionArgs DefaultKey = new ActionArgs(StringTable.GetDefaultKeyName());

        public AvatarEditorScreen GetSession()
        {
            // Session is a public field, so outside code may have set it to null.
            Logger.Assert(Session != null, StringTable.GetString17());
            return Session;
        }

        public SessionController(HostContext hostContext, AvatarEditorScreen.PanelProvider panelProvider, AvatarEditorScreen.StateProvider stateProvider, AvatarEditorScreen.ResultCallback resultCallback)
        {
            Logger.Assert(hostContext != null, StringTable.GetString18());
            m_hostContext = hostContext;
            Session = new AvatarEditorScreen(null, hostContext, panelProvider, stateProvider, resultCallback);
        }

        public bool Validate()
        {
            bool success = true;
            // Validate returns false exactly when InitLogin does.
            if (!m_hostContext.InitLogin(DefaultKey, Session))
            {
                success = false;
            }
            return success;
        }

        public void Release()
        {
            // Release does nothing if Session was set to null.
            Session?.Deinit();
        }

        public bool IsReady()
        {
            return true;
        }

        public void Reset()
        {
        }
    }
}
