// Plain stand-in for Google Play Games sign-in and leaderboards: connect() signs a local player in,
// scores are kept here (each player's best per board) and ranked by score. The host or a test may
// post other players' scores.
using System.Collections.Generic;
using UnityEngine;

public enum GPConnectionState
{
    STATE_DISCONNECTED,
    STATE_CONNECTED
}

public enum GPBoardTimeSpan
{
    ALL_TIME
}

public enum GPCollectionType
{
    GLOBAL,
    FRIENDS
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    GPConnectionState connection = GPConnectionState.STATE_DISCONNECTED;

    public static GPConnectionState state
    {
        get { return instance.connection; }
    }

    public static bool CheckState()
    {
        return state == GPConnectionState.STATE_CONNECTED;
    }

    public void connect()
    {
        // Sign-in happens at once and synchronously. Google Play Games connects asynchronously and
        // may show a sign-in screen, so there the state is not yet connected right after connect()
        // returns.
        connection = GPConnectionState.STATE_CONNECTED;
        SA_Singleton<GooglePlayManager>.instance.player = SA_Singleton<GooglePlayManager>.instance.AddPlayer("local_player", "Player");
    }
}

public class GooglePlayerTemplate
{
    public string playerId { get; private set; }
    public string name { get; private set; }
    public Texture2D icon { get; private set; }
    public Texture2D image { get; private set; }
    public bool hasIconImage { get { return true; } }
    public bool hasHiResImage { get { return true; } }
    public string iconImageUrl { get { return "local://players/" + playerId + "/icon"; } }
    public string hiResImageUrl { get { return "local://players/" + playerId + "/image"; } }

    public GooglePlayerTemplate(string playerId, string name)
    {
        this.playerId = playerId;
        this.name = name;
    }

    public void LoadIcon()
    {
        icon = new Texture2D(376, 376);
    }

    public void LoadImage()
    {
        image = new Texture2D(376, 376);
    }
}

public class GPScore
{
    public long score { get; private set; }
    public int rank { get; private set; }
    public string playerId { get; private set; }

    public GPScore(string playerId, long score, int rank)
    {
        this.playerId = playerId;
        this.score = score;
        this.rank = rank;
    }
}

public class GPLeaderBoard
{
    internal Dictionary<string, long> best = new Dictionary<string, long>();
    internal int top = 25;

    public string name { get; private set; }

    public GPLeaderBoard(string name)
    {
        this.name = name;
    }

    List<GPScore> Ranked()
    {
        List<KeyValuePair<string, long>> rows = new List<KeyValuePair<string, long>>(best);
        rows.Sort((a, b) => b.Value.CompareTo(a.Value));
        List<GPScore> ranked = new List<GPScore>();
        for (int i = 0; i < rows.Count; i++)
        {
            ranked.Add(new GPScore(rows[i].Key, rows[i].Value, i + 1));
        }
        return ranked;
    }

    /// <summary>
    /// span and collection are ignored. Every query ranks the same single list of each player's
    /// best score, whereas Google Play keeps separate time spans and friends-only collections.
    /// </summary>
    public List<GPScore> GetScoresList(GPBoardTimeSpan span, GPCollectionType collection)
    {
        List<GPScore> ranked = Ranked();
        return ranked.GetRange(0, Mathf.Min(top, ranked.Count));
    }

    public GPScore GetScore(int rank, GPBoardTimeSpan span, GPCollectionType collection)
    {
        return Ranked().Find(s => s.rank == rank);
    }

    public GPScore GetScoreByPlayerId(string playerId, GPBoardTimeSpan span, GPCollectionType collection)
    {
        return Ranked().Find(s => s.playerId == playerId);
    }

    public GPScore GetCurrentPlayerScore(GPBoardTimeSpan span, GPCollectionType collection)
    {
        GooglePlayerTemplate player = SA_Singleton<GooglePlayManager>.instance.player;
        return player == null ? null : GetScoreByPlayerId(player.playerId, span, collection);
    }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    Dictionary<string, GPLeaderBoard> boards = new Dictionary<string, GPLeaderBoard>();
    Dictionary<string, GooglePlayerTemplate> players = new Dictionary<string, GooglePlayerTemplate>();

    public GooglePlayerTemplate player;
    public Dictionary<string, GPLeaderBoard> leaderBoards = new Dictionary<string, GPLeaderBoard>();

    public GooglePlayerTemplate AddPlayer(string playerId, string name)
    {
        if (!players.ContainsKey(playerId))
        {
            players[playerId] = new GooglePlayerTemplate(playerId, name);
        }
        return players[playerId];
    }

    /// <summary>Another player's score, as the service would hold it; for the host and the tests.</summary>
    public void PostScore(string leaderboardId, string playerId, string name, long score)
    {
        Keep(leaderboardId, AddPlayer(playerId, name).playerId, score);
    }

    void Keep(string leaderboardId, string playerId, long score)
    {
        if (!boards.ContainsKey(leaderboardId))
        {
            boards[leaderboardId] = new GPLeaderBoard(leaderboardId);
        }
        GPLeaderBoard board = boards[leaderboardId];
        if (!board.best.ContainsKey(playerId) || board.best[playerId] < score)
        {
            board.best[playerId] = score;
        }
    }

    public void submitScoreById(string leaderboardId, long score)
    {
        if (player != null)
        {
            Keep(leaderboardId, player.playerId, score);
        }
    }

    public void loadTopScores(string leaderboardId, GPBoardTimeSpan span, GPCollectionType collection, int maxResults)
    {
        if (boards.ContainsKey(leaderboardId))
        {
            // Nothing is fetched. The call only caps how many entries GetScoresList returns, and
            // only for a board that already holds a score.
            boards[leaderboardId].top = maxResults;
        }
    }

    public void loadLeaderBoards()
    {
        foreach (KeyValuePair<string, GPLeaderBoard> board in boards)
        {
            leaderBoards[board.Key] = board.Value;
        }
    }

    public GPLeaderBoard GetLeaderBoard(string leaderboardId)
    {
        return boards.ContainsKey(leaderboardId) ? boards[leaderboardId] : null;
    }

    public GooglePlayerTemplate GetPlayerById(string playerId)
    {
        return players.ContainsKey(playerId) ? players[playerId] : null;
    }

    public void loadConnectedPlayers()
    {
    }

    public void showLeaderBoardById(string leaderboardId)
    {
        Debug.Log("leaderboard " + leaderboardId);
    }
}
