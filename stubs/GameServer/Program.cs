// Stand-in for the game's ranking server: a plain TCP server on 127.0.0.1 that answers every action
// the client sends, with the state kept in memory per user (ids it hands out, scores, recharge
// totals, orders, barrages, stars, rewards). Orders are never reported as paid, operator actions
// need the password in the environment variable OPERATOR_PASSWORD (none set: all refused) and no
// penalty codes are ever sent.
// Frames: int32 little-endian length, then (request) int32 action id, int32 head length, protobuf
// MessagePack head, protobuf body; (answer) int32 head length, protobuf ResponsePack head, body.
// An HTTP GET on the same port (first bytes "GET ") is answered from the www/ folder: the game's
// downloads (version text, announcements, QR image).
// Start: [OPERATOR_PASSWORD=...] dotnet run --project stubs/GameServer [port]   (port 9001 by default)
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GameRanking.Pack;
using ProtoBuf;

static class Program
{
    const int RankId = 1;
    const int NoActivity = 213, WrongPassword = 200, OrderPending = 301, NoLostOrder = 330, Failed = 1;
    const int NoSuchActivity = 202, NoStars = 211, InvalidToken = 10100;

    class User
    {
        public int Id, Score, FishScore, FireScore, Recharge, OrderCount, DanMuSeen;
        public string Uid, NickName, Region, HeadChar;
        public bool RewardTaken;                           // the rank reward of this (the only) rank period is handed out
        public string QQ;                                  // set when the user signs up for the red packet
        public int SignUpSecond;
        public HashSet<string> GiftCodesUsed = new HashSet<string>();
        public int TokenCode;                              // handed out by 5011; until then each 2001 answers 10100
        public int[] Stars = new int[16];                  // the star pieces of the activity, by cell
        public int Pieces;
        public string Phone;                               // the phone number of the last prize claim (4006)
        public DateTime LoginRewardDay;                    // the day the login reward was last given, LoginDays in a row
        public int LoginDays;
        public DateTime OnlineRewardDue = DateTime.Now.AddHours(OnlineRewardHours);
        public int DanMuGifts;                             // gold of the gifts on the user's barrages, not yet claimed (3005)
    }

    // The operator's password, from the environment where the server starts; without it every operator action is refused.
    static string operatorPassword;

    // The one activity (star lottery), as the operator's editor sends it (4001); one runs for a week from the start.
    // Its state as 4002 names it: 0 paused, 1 running; 4003 starts, stops or deletes it.
    static Request4001Pack activity = new Request4001Pack
    {
        name = "本地测试活动", beginTime = DateTime.Now.Ticks, endTime = DateTime.Now.AddDays(7).Ticks,
        imageName0 = "", imageName1 = "", ImagePanelName = "", GoldValue = 10, DrawValue = 1,
    };
    static int activityId = 1, activityState = 1;

    // The day's login gold by the day in a row (as LoginReward.xml shows it), and the online reward every few hours.
    static readonly int[] loginGold = { 100, 200, 300, 400, 500, 600, 700 };
    const int OnlineReward = 1000, OnlineRewardHours = 4;
    // The gold a sender's gift grows by each time a player shoots down one of the sender's barrages (3003).
    const int DanMuGiftGold = 10;

    // One red packet event, from the server's start until it is handed out a day later; sign-up closes
    // SignAheadMinutes before. Nobody is paid: the list holds the signed-up users with nothing received.
    // The operator may create it anew or move its hand-out (5013).
    static DateTime redPacketBegin = DateTime.Now, redPacketRelease = redPacketBegin.AddDays(1);
    const int SignAheadMinutes = 120, AlreadySignedUp = 393, SignUpClosed = 395;
    // Gift codes the operator handed out, and what each gives (the text the client parses).
    static readonly Dictionary<string, string> giftCodes = new Dictionary<string, string> { ["LOCALGIFT"] = "Gold:1000 Diamond:10" };

    // The system notices (one series) the game's marquee scrolls; it fetches those after the index it has.
    const int NoticeSeries = 1;
    static readonly List<string> notices = new List<string> { "本地测试服务器：系统公告。" };

    static readonly object sync = new object();
    static readonly Dictionary<int, User> users = new Dictionary<int, User>();
    static readonly List<DanMuStateItem> barrages = new List<DanMuStateItem>();
    static readonly List<DanMuItem> gameBarrages = new List<DanMuItem>();
    static int port;

    static void Main(string[] args)
    {
        port = args.Length > 0 ? int.Parse(args[0]) : 9001;
        operatorPassword = Environment.GetEnvironmentVariable("OPERATOR_PASSWORD");
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("GameServer listening on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Task.Run(() => Serve(client));
        }
    }

    static void Serve(TcpClient client)
    {
        try
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                byte[] lengthBytes = new byte[4];
                while (stream.ReadAtLeast(lengthBytes, 4, false) == 4)
                {
                    if (Encoding.ASCII.GetString(lengthBytes) == "GET ")
                    {
                        ServeHttp(stream);
                        return;
                    }
                    byte[] frame = new byte[BinaryPrimitives.ReadInt32LittleEndian(lengthBytes)];
                    stream.ReadExactly(frame);
                    int actionId = BinaryPrimitives.ReadInt32LittleEndian(frame);
                    int headLength = BinaryPrimitives.ReadInt32LittleEndian(frame.AsSpan(4));
                    MessagePack head = Serializer.Deserialize<MessagePack>(new MemoryStream(frame, 8, headLength));
                    byte[] body = frame.AsSpan(8 + headLength).ToArray();
                    if (head.ErrorCode >> 30 == 1)
                        body = LZPSS.decompress(body);

                    object answer;
                    int status;
                    lock (sync)
                        status = Answer(actionId, body, out answer);
                    Console.WriteLine("action " + actionId + " -> " + status);
                    stream.Write(Frame(actionId, status, answer));
                }
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("connection closed: " + ex.Message);
        }
    }

    /// <summary>
    /// The file of the asked name in www/ (query string and folders ignored; a name the game suffixed
    /// with "_version" or "_channel" maps to the plain name), else 404. One request per connection.
    /// </summary>
    static void ServeHttp(NetworkStream stream)
    {
        StreamReader reader = new StreamReader(stream, Encoding.ASCII);
        string path = reader.ReadLine().Split(' ')[0].Split('?')[0];
        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
        string name = Path.GetFileName(path), dir = Path.Combine(AppContext.BaseDirectory, "www");
        string file = Path.Combine(dir, name);
        if (!File.Exists(file) && name.Contains('_'))
            file = Path.Combine(dir, name.Substring(0, name.IndexOf('_')) + Path.GetExtension(name));
        bool found = File.Exists(file);
        byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("not found");
        string status = found ? "200 OK" : "404 Not Found";
        string type = found && file.EndsWith(".png") ? "image/png" : "text/plain; charset=utf-8";
        stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: "
            + body.Length + "\r\nConnection: close\r\n\r\n"));
        stream.Write(body);
        Console.WriteLine("GET " + path + " -> " + status);
    }

    static byte[] Frame(int actionId, int status, object answer)
    {
        byte[] head = Bytes(new ResponsePack { CMD = actionId, ErrorCode = status });
        byte[] body = answer == null ? new byte[0] : Bytes(answer);
        byte[] frame = new byte[8 + head.Length + body.Length];
        BinaryPrimitives.WriteInt32LittleEndian(frame, frame.Length - 4);
        BinaryPrimitives.WriteInt32LittleEndian(frame.AsSpan(4), head.Length);
        head.CopyTo(frame, 8);
        body.CopyTo(frame, 8 + head.Length);
        return frame;
    }

    static byte[] Bytes(object value)
    {
        MemoryStream stream = new MemoryStream();
        Serializer.NonGeneric.Serialize(stream, value);
        return stream.ToArray();
    }

    static T Read<T>(byte[] body)
    {
        return Serializer.Deserialize<T>(new MemoryStream(body));
    }

    /// <summary>4 bytes (the plain length), then GZip: what the client's DeCompress takes.</summary>
    static byte[] Packed(object value)
    {
        byte[] plain = Bytes(value);
        MemoryStream output = new MemoryStream();
        output.Write(BitConverter.GetBytes(plain.Length));
        using (GZipStream zip = new GZipStream(output, CompressionLevel.Fastest, true))
            zip.Write(plain);
        return output.ToArray();
    }

    /// <summary>The user with this id; one the server does not know (e.g. after a restart) is kept from now on.</summary>
    static User Get(int userId, string uid)
    {
        User user;
        if (!users.TryGetValue(userId, out user))
        {
            user = new User { Id = userId, Uid = uid };
            users[userId] = user;
        }
        return user;
    }

    /// <summary>
    /// Gold the user may still claim for this rank period (one claim): 1000 in the top 3 of the fish list, else 100.
    /// </summary>
    static int RankReward(User user)
    {
        return user.RewardTaken ? 0 : Place(user, u => u.FishScore) <= 3 ? 1000 : 100;
    }

    /// <summary>1-based place of the user in the list ordered by the score, highest first.</summary>
    static int Place(User user, Func<User, int> score)
    {
        return users.Values.OrderByDescending(score).ThenBy(u => u.Id).ToList().IndexOf(user) + 1;
    }

    static RankItemList RankList(Func<User, int> score)
    {
        RankItemList list = new RankItemList();
        int place = 1;
        foreach (User user in users.Values.OrderByDescending(score).ThenBy(u => u.Id))
            list.fishList.Add(new RankItem { rankingValue = place++, frozeValue = score(user), nickName = user.NickName });
        return list;
    }

    /// <summary>Whether the password is the operator's; a refusal is logged with the password it carried.</summary>
    static bool Operator(int actionId, string password)
    {
        if (!string.IsNullOrEmpty(operatorPassword) && password == operatorPassword)
            return true;
        Console.WriteLine("operator action " + actionId + " with password \"" + password + "\": wrong password");
        return false;
    }

    static bool ActivityRuns()
    {
        return activity != null && activityState == 1;
    }

    static int Answer(int actionId, byte[] body, out object answer)
    {
        answer = null;
        switch (actionId)
        {
            case 2007:
                answer = new Response2007Pack { regionName = "Local", regionTitle = "L", regionPayInfoStr = "", gameRegion = "127.0.0.1:" + port };
                return 0;
            case 2004:
            {
                Request2004Pack q = Read<Request2004Pack>(body);
                // Each sign-up opens an account: a new install on the same box starts afresh.
                int id = users.Count == 0 ? 1 : users.Keys.Max() + 1;
                User user = Get(id, string.IsNullOrEmpty(q.uid) ? "user" + id : q.uid);
                user.NickName = q.nickname;
                user.Region = q.region;
                user.HeadChar = q.headChar;
                answer = new Response2004Pack { uid = user.Uid, userId = user.Id };
                return 0;
            }
            case 2001:
            {
                Request2001Pack q = Read<Request2001Pack>(body);
                User user = Get(q.userId, q.uid);
                if (user.TokenCode == 0)
                    return InvalidToken;
                user.Score = q.score;
                user.FishScore = q.expPercent;
                user.FireScore = q.expValue;
                foreach (string record in q.payRecords)
                {
                    int charge;
                    if (int.TryParse(record.Substring(record.LastIndexOf(':') + 1), out charge))
                        user.Recharge += charge;
                }
                DanMuItemList news = new DanMuItemList();
                news.items.AddRange(gameBarrages.Skip(user.DanMuSeen));
                user.DanMuSeen = gameBarrages.Count;
                // posTime 0: the client sends 2001 on each tick of its 10 s loop (it spaces them by posTime minutes of the wall clock)
                answer = new Response2001Pack
                {
                    rankId = RankId, localScore = q.score, vipLevel = user.Recharge,
                    posTime = 0f, userDataInterval = 20, initDanMuCount = q.initDanMuCount, danMuCostGolds = 5,
                    danMuData = news.items.Count > 0 ? Packed(news) : null,
                    localFishScoreRanking = Place(user, u => u.FishScore), fishScoreRanking = Place(user, u => u.FishScore),
                    localOneShotScoreRanking = Place(user, u => u.FireScore), fireScoreRanking = Place(user, u => u.FireScore),
                    localScoreRanking = Place(user, u => u.Score),
                    sysMsgOrderBegin = NoticeSeries, sysMsgIndex = notices.Count, nationFishRed = RankReward(user), danMuGiftCount = user.DanMuGifts,
                };
                return 0;
            }
            case 2003:
            {
                Request2003Pack q = Read<Request2003Pack>(body);
                User user = Get(q.userId, q.uid);
                int gold = RankReward(user);
                if (gold == 0)
                    return Failed;
                user.RewardTaken = true;
                answer = new Response2003Pack { rankId = RankId, goldNum = gold };
                return 0;
            }
            case 2005:
            {
                Request2005Pack q = Read<Request2005Pack>(body);
                User user = Get(q.userId, q.uid);
                user.NickName = q.nickName;
                user.Region = q.headChar;      // the client's region and head char travel as headChar and gender here
                user.HeadChar = q.gender;
                answer = new Response2005Pack { nickname = q.nickName, headChar = q.headChar, gender = q.gender };
                return 0;
            }
            case 2006:
            {
                Request2006Pack q = Read<Request2006Pack>(body);
                User user = Get(q.userId, q.uid);
                answer = new Response2006Pack
                {
                    rankId = RankId, nickName = user.NickName, region = user.Region, headChar = user.HeadChar, stateInterval = 0.5f,
                    fishScoreRanking = Place(user, u => u.FishScore), catchRanking = Place(user, u => u.FishScore),
                    fireScoreRanking = Place(user, u => u.FireScore), oneShotRanking = Place(user, u => u.FireScore),
                    bigFishRanking = Place(user, u => u.Score), nationFishRed = RankReward(user),
                    fishRankList = Packed(RankList(u => u.FishScore)), fireRankList = Packed(RankList(u => u.FireScore)),
                };
                return 0;
            }
            case 3002:
            {
                Request3002Pack q = Read<Request3002Pack>(body);
                Response3002Pack a = new Response3002Pack { stateInterval = 0.1f, danMuGiftCount = Get(q.userId, q.uid).DanMuGifts };
                a.list.AddRange(barrages);
                answer = a;
                return 0;
            }
            case 3003:
            {
                // A barrage shot down: its sender's gift grows (barrages and gameBarrages are kept in step, uiDMID = place + 1).
                Request3003Pack q = Read<Request3003Pack>(body);
                if (q.msgNo >= 1 && q.msgNo <= barrages.Count)
                    users[barrages[q.msgNo - 1].uid].DanMuGifts += DanMuGiftGold;
                return 0;
            }
            case 3004:
            {
                Request3004Pack q = Read<Request3004Pack>(body);
                User user = Get(q.userId, q.uid);
                long now = DateTime.Now.Ticks;
                barrages.Add(new DanMuStateItem { createtime = now, region = user.Region, goldType = q.msgNo, uid = user.Id, strMessage = q.message });
                gameBarrages.Add(new DanMuItem { uiDMID = gameBarrages.Count + 1, Content = q.message, NativeName = user.NickName, graphStyle = q.msgNo == 0 ? 0 : 1, createTimeStamp = now });
                answer = new Response3004Pack { region = user.Region, createtime = now };
                return 0;
            }
            case 3005:
            {
                Request3005Pack q = Read<Request3005Pack>(body);
                User user = Get(q.userId, q.uid);
                answer = new Response3005Pack { goldAmount = user.DanMuGifts };
                user.DanMuGifts = 0;
                return 0;
            }
            // Operator actions: each needs the operator's password (refusals are logged with the password carried).
            case 4001:
            {
                // The editor sends its activity id as the mode: 0 creates an activity (running), another modifies that one.
                Request4001Pack q = Read<Request4001Pack>(body);
                if (!Operator(actionId, q.passWord))
                    return WrongPassword;
                if (q.mode == 0)
                {
                    activityId++;
                    activityState = 1;
                    foreach (User u in users.Values)
                        Array.Clear(u.Stars);
                }
                else if (activity == null || q.mode != activityId)
                    return NoSuchActivity;
                activity = q;
                answer = new Response4001Pack { activityId = activityId };
                return 0;
            }
            case 4002:
            {
                // The editor reads back, by its own fields, what it sent in 4001.
                Request4002Pack q = Read<Request4002Pack>(body);
                if (!Operator(actionId, q.passWord))
                    return WrongPassword;
                if (activity == null)
                    return NoActivity;
                answer = new Response4002Pack
                {
                    activityId = activityId, m_activeName = activity.name, m_nStartTime = activity.beginTime, m_nEndTime = activity.endTime,
                    m_activeDesc = activity.imageName0, m_prize = activity.ImagePanelName, m_giftCode = activity.imageName1,
                    m_nGiftNum = activity.OpenType, m_nGiftType = activity.GoldValue, m_nOpenLevel = activity.AwardConditions,
                    m_nOpenVip = activity.DrawValue, m_fCostMoneyVal = activity.radPackSum, m_nCostMoneyType = activity.RankNum,
                    m_activeStatus = activityState,
                };
                return 0;
            }
            case 4003:
            {
                Request4003Pack q = Read<Request4003Pack>(body);
                if (!Operator(actionId, q.passWord))
                    return WrongPassword;
                if (activity == null)
                    return NoActivity;
                if (q.state == 2)          // ActiveStatus: 0 start, 1 stop, 2 delete
                    activity = null;
                else
                    activityState = q.state == 0 ? 1 : 0;
                answer = new Response4003Pack();
                return 0;
            }
            case 5007:
            {
                Request5007Pack q = Read<Request5007Pack>(body);
                if (!Operator(actionId, q.color))   // the client sends the password as the color
                    return WrongPassword;
                notices.Add(q.content);
                answer = new Response5007Pack();
                return 0;
            }
            case 5013:
            {
                // The editor sends its event id as the mode: 0 creates the event anew, another moves its hand-out.
                Request5013Pack q = Read<Request5013Pack>(body);
                if (!Operator(actionId, q.passWord))
                    return WrongPassword;
                if (q.mode == 0)
                    redPacketBegin = DateTime.Now;
                redPacketRelease = q.endTime;
                answer = new Response5013Pack { appRedGold = q.mode == 0 ? 0 : 1 };   // the client's message: 0 created, else modified
                return 0;
            }
            case 4004:
            {
                Request4004Pack q = Read<Request4004Pack>(body);
                User user = Get(q.userId, q.uid);
                if (!ActivityRuns())
                    return NoActivity;
                Response4004Pack a = new Response4004Pack
                {
                    activityId = activityId, name = activity.name, beginTime = activity.beginTime, endTime = activity.endTime,
                    imageName0 = activity.imageName0, ImagePanelName = activity.ImagePanelName, imageName1 = activity.imageName1,
                    OpenType = activity.OpenType, GoldValue = activity.GoldValue, DrawValue = activity.DrawValue,
                    activityInterval = 1, userDataInterval = 20,
                };
                for (int i = 0; i < user.Stars.Length; i++)
                    if (user.Stars[i] > 0)
                        a.dicStar[i + 1] = user.Stars[i];
                answer = a;
                return 0;
            }
            case 4005:
            {
                // A star piece, in the user's next cell.
                Request4005Pack q = Read<Request4005Pack>(body);
                User user = Get(q.userId, q.uid);
                if (!ActivityRuns())
                    return NoActivity;
                int index = user.Pieces++ % user.Stars.Length + 1;
                user.Stars[index - 1]++;
                answer = new Response4005Pack
                {
                    index = index, nowActivityId = activityId, goldValue = activity.GoldValue, openType = activity.OpenType,
                    imageName0 = activity.imageName0, ImagePanelName = activity.ImagePanelName, imageName1 = activity.imageName1,
                };
                return 0;
            }
            case 4006:
            {
                // The prize claim: the phone number is kept and the user's stars are spent.
                Request4006Pack q = Read<Request4006Pack>(body);
                User user = Get(q.userId, q.uid);
                if (!ActivityRuns())
                    return NoActivity;
                if (user.Stars.Sum() == 0)
                    return NoStars;
                Console.WriteLine("prize claim from user " + user.Id + " for " + user.Stars.Sum() + " stars, phone " + q.openId);
                user.Phone = q.openId;
                Array.Clear(user.Stars);
                answer = new Response4006Pack { userActivity = activityId };
                return 0;
            }
            case 5001:
            {
                Request5001Pack q = Read<Request5001Pack>(body);
                User user = Get(q.userId, q.uid);
                answer = new Response5001Pack { thirdOrderKey = "S-" + user.Id + "n" + ++user.OrderCount + "-" + q.param };   // prefix-order-goods, as the client reads it
                return 0;
            }
            case 5002:
                return OrderPending;
            case 5003:
            {
                // The day's login reward, once a day: code is the days in a row before today (-1: given already today).
                Request5003Pack q = Read<Request5003Pack>(body);
                User user = Get(q.userId, q.uid);
                Response5003Pack a = new Response5003Pack { code = -1, redPacketCost = 7000, nationFishRed = RankReward(user), danMuGiftCount = user.DanMuGifts };
                if (user.LoginRewardDay != DateTime.Today)
                {
                    user.LoginDays = user.LoginRewardDay == DateTime.Today.AddDays(-1) ? user.LoginDays % loginGold.Length + 1 : 1;
                    user.LoginRewardDay = DateTime.Today;
                    a.code = user.LoginDays - 1;
                    a.loginGoldReward = loginGold[user.LoginDays - 1];
                }
                answer = a;
                return 0;
            }
            case 5004:
            {
                // The online reward once the user's time has come (every OnlineRewardHours from the sign-up); -1: not yet.
                Request5004Pack q = Read<Request5004Pack>(body);
                User user = Get(q.userId, q.uid);
                int gold = -1;
                if (DateTime.Now >= user.OnlineRewardDue)
                {
                    gold = OnlineReward;
                    user.OnlineRewardDue = DateTime.Now.AddHours(OnlineRewardHours);
                }
                answer = new Response5004Pack
                {
                    onlineGold = gold, onlineReward = OnlineReward, onlineRewardTime = OnlineRewardHours, lastServerTime = DateTime.Now,
                    nationFishRed = RankReward(user), danMuGiftCount = user.DanMuGifts,
                };
                return 0;
            }
            case 5005:
            {
                Request5005Pack q = Read<Request5005Pack>(body);
                User user = Get(q.userId, q.uid);
                string gift;
                if (q.code == null || !giftCodes.TryGetValue(q.code, out gift) || !user.GiftCodesUsed.Add(q.code))
                    return Failed;
                answer = new Response5005Pack { retMsg = gift };
                return 0;
            }
            case 5006:
            {
                Request5006Pack q = Read<Request5006Pack>(body);
                Console.WriteLine("comment from user " + q.userId + ": " + q.comment);
                return 0;
            }
            case 5008:
            {
                Request5008Pack q = Read<Request5008Pack>(body);
                Response5008Pack a = new Response5008Pack { orderBegin = NoticeSeries, nMsgIndex = notices.Count };
                a.msgValue.AddRange(notices.Skip(q.orderId == NoticeSeries ? q.msgIndex : 0));
                answer = a;
                return 0;
            }
            case 5009:
                return 0;
            case 5010:
                return NoLostOrder;
            case 5011:
            {
                Request5011Pack q = Read<Request5011Pack>(body);
                User user = Get(q.userId, q.uid);
                user.TokenCode = Random.Shared.Next(1, int.MaxValue);
                answer = new Response5011Pack { tokenCode = user.TokenCode };
                return 0;
            }
            case 5012:
                answer = new Response5012Pack();
                return 0;
            case 5014:
            {
                Request5014Pack q = Read<Request5014Pack>(body);
                User user = Get(q.userId, q.uid);
                Response5014Pack a = new Response5014Pack
                {
                    beginTime = redPacketBegin, endTime = redPacketRelease, serTime = DateTime.Now, state = 1,
                    signAheadMinutes = SignAheadMinutes, buyCount = 1, maxBuyCount = 1, isSignUp = user.QQ != null,
                };
                foreach (User u in users.Values.Where(u => u.QQ != null))
                    a.list.Add(new RedPacketUser { UserId = u.Id, nickName = u.NickName, region = u.Region, createTime = u.SignUpSecond });
                answer = a;
                return 0;
            }
            case 5015:
            {
                Request5015Pack q = Read<Request5015Pack>(body);
                User user = Get(q.userId, q.uid);
                if (user.QQ != null)
                    return AlreadySignedUp;
                if (DateTime.Now > redPacketRelease.AddMinutes(-SignAheadMinutes))
                    return SignUpClosed;
                user.QQ = q.qqNum;
                user.SignUpSecond = (int)(DateTime.Now - redPacketBegin).TotalSeconds;
                answer = new Response5015Pack();
                return 0;
            }
            default:
                return Failed;
        }
    }
}
