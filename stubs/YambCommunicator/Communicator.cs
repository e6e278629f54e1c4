// A stand-in for the game's server (YambCommunicator.aspx), so that the game's login, score
// posting and server high scores run here. It keeps its scores in memory and speaks the wire
// format that the client code reads and writes, with the game's own FileHelper.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Yamb.LocalScore;
using Yamb.Util;

namespace YambCommunicator
{
    public class Communicator
    {
        private class StoredScore
        {
            public SimpleScore Score;
            public string GameType;
            public byte[] Rows;
        }

        private const int PAGE_SIZE = 10;

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, string> accounts = new Dictionary<string, string>();
        private readonly List<StoredScore> scores = new List<StoredScore>();

        /// <param name="accounts">name:password</param>
        public Communicator(int port, IEnumerable<string> accounts)
        {
            foreach (string account in accounts)
            {
                int colon = account.IndexOf(':');
                this.accounts[account.Substring(0, colon)] = account.Substring(colon + 1);
            }
            listener.Prefixes.Add("http://*:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        Handle(listener.GetContext());
                    }
                    catch (HttpListenerException)
                    {
                    }
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Handle(HttpListenerContext context)
        {
            MemoryStream request = new MemoryStream();
            context.Request.InputStream.CopyTo(request);
            request.Position = 0;
            MemoryStream response = new MemoryStream();
            try
            {
                MemoryStream payload = new MemoryStream();
                lock (scores)
                {
                    Answer(context.Request.Headers, request, payload);
                }
                FileHelper.WriteInt(response, 0);
                payload.WriteTo(response);
            }
            catch (Exception e)
            {
                response.SetLength(0);
                FileHelper.WriteInt(response, 1);
                byte[] message = Encoding.UTF8.GetBytes(e.Message);
                response.Write(message, 0, message.Length);
            }
            context.Response.ContentLength64 = response.Length;
            response.WriteTo(context.Response.OutputStream);
            context.Response.Close();
        }

        private void Answer(System.Collections.Specialized.NameValueCollection headers, Stream request, Stream payload)
        {
            int op = Convert.ToInt32(headers["X-op"]);
            string gameType = headers["X-gt"];
            switch (op)
            {
                case 1:
                case 11:
                    FileHelper.ReadInt(request);
                    SimpleScore simpleScore = new SimpleScore();
                    simpleScore.Name = FileHelper.ReadName(request);
                    string password = FileHelper.ReadName(request);
                    string stored;
                    if (!accounts.TryGetValue(simpleScore.Name, out stored) || stored != password)
                        throw new Exception("Wrong Username or Password!");
                    if (op == 1)
                        return;
                    simpleScore.Score = FileHelper.ReadInt(request);
                    simpleScore.Date = FileHelper.ReadDateTime(request);
                    simpleScore.ScoreId = scores.Count + 1;
                    MemoryStream rows = new MemoryStream();
                    request.CopyTo(rows);
                    scores.Add(new StoredScore { Score = simpleScore, GameType = gameType, Rows = rows.ToArray() });
                    return;
                case 21:
                case 22:
                case 24:
                    WriteList(op, gameType, headers, payload);
                    return;
                case 23:
                    StoredScore single = scores.First(s => s.Score.ScoreId == Convert.ToInt32(headers["X-id"]));
                    FileHelper.WriteName(payload, single.Score.Name);
                    FileHelper.WriteInt(payload, single.Score.Score);
                    FileHelper.WriteDateTime(payload, single.Score.Date);
                    payload.Write(single.Rows, 0, single.Rows.Length);
                    return;
                default:
                    throw new Exception("Unknown operation " + op);
            }
        }

        /// <summary>
        /// One page of the game type's scores, ranked in the asked order.
        /// </summary>
        private void WriteList(int op, string gameType, System.Collections.Specialized.NameValueCollection headers, Stream payload)
        {
            IEnumerable<SimpleScore> list = scores.Where(s => s.GameType == gameType).Select(s => s.Score);
            if (headers["X-ym"] != null)
                list = list.Where(s => s.Date.ToString("yyyyMM") == headers["X-ym"]);
            bool ascending = headers["X-sortasc"] == "True";
            Func<SimpleScore, long> key = s => headers["X-sort"] == "Date" ? s.Date.Ticks : s.Score;
            List<SimpleScore> sorted = (ascending ? list.OrderBy(key) : list.OrderByDescending(key)).ToList();
            for (int i = 0; i < sorted.Count; i++)
                sorted[i].No = i + 1;
            if (op == 22)
                sorted = sorted.Where(s => s.Name == headers["X-user"]).ToList();

            int page = Convert.ToInt32(headers["X-pg"] ?? "1");
            if (op == 24)
                page = sorted.FindIndex(s => s.ScoreId == Convert.ToInt32(headers["X-id"])) / PAGE_SIZE + 1;
            List<SimpleScore> onPage = sorted.Skip((page - 1) * PAGE_SIZE).Take(PAGE_SIZE).ToList();

            FileHelper.WriteInt(payload, onPage.Count);
            foreach (SimpleScore simpleScore in onPage)
                simpleScore.Write(payload);
        }
    }
}
