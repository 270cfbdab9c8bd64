// Stand-in for the DiscordPresence plug-in of Unity (not that plug-in): the scene's PresenceManager
// keeps the current presence and hands it on to the DiscordRichPresence package's DiscordRpcClient.
using DiscordRPC;
using UnityEngine;

namespace DiscordPresence
{
    public class PresenceManager : MonoBehaviour
    {
        /// <summary>The Discord application the presence belongs to; a scene setting.</summary>
        public string applicationId;
        public RichPresence presence;
        /// <summary>The package has dropped the match secret, so it is kept here.</summary>
        public string matchSecret;
        private DiscordRpcClient client;
        private static PresenceManager instance;

        public static RichPresence Current => instance?.presence;

        void Start()
        {
            instance = this;
            client = new DiscordRpcClient(applicationId);
            client.SetPresence(presence);
        }

        /// <summary>A null text or a -1 number keeps that field's current value.</summary>
        public static void UpdatePresence(string detail, string state, long start, long end, string largeKey, string largeText,
            string smallKey, string smallText, string partyId, int size, int max, string match, string join, string spectate)
        {
            RichPresence p = instance.presence;
            p.Details = detail ?? p.Details;
            p.State = state ?? p.State;
            if (start != -1) p.Timestamps.StartUnixMilliseconds = (ulong)start;
            if (end != -1) p.Timestamps.EndUnixMilliseconds = (ulong)end;
            p.Assets.LargeImageKey = largeKey ?? p.Assets.LargeImageKey;
            p.Assets.LargeImageText = largeText ?? p.Assets.LargeImageText;
            p.Assets.SmallImageKey = smallKey ?? p.Assets.SmallImageKey;
            p.Assets.SmallImageText = smallText ?? p.Assets.SmallImageText;
            if (partyId != null) p.Party.ID = partyId;
            if (size != -1) p.Party.Size = size;
            if (max != -1) p.Party.Max = max;
            instance.matchSecret = match ?? instance.matchSecret;
            p.Secrets.JoinSecret = join ?? p.Secrets.JoinSecret;
            p.Secrets.SpectateSecret = spectate ?? p.Secrets.SpectateSecret;
            instance.client.SetPresence(p);
        }
    }
}
