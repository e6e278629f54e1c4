/*
 * Exchanges single score tables with the server. A read sends the score id in a header with an
 * empty body, sets isRead and returns the table that HandleResponse parsed. A submit and the
 * credential check send a score record and a table in the body and clear isRead, so their response
 * body is not parsed. CheckCredentials swaps the shared username and password for the duration of
 * its request.
 */
using Yamb.GamePlay;
using System.Net;
using System.IO;
using Yamb.Util;

namespace Yamb.LocalScore {
    public class SingleScoreHttpHandler : SingleScoreHandler, IResponseHandlable {
        protected bool isRead;
        /// <summary>
        /// It is kept between calls, so each read returns whatever HandleResponse last stored here.
        /// </summary>
        protected ScoreTable readScoreTable;

        public override ScoreTable ReadSingleScore(SimpleScore simpleScore) {
            HttpWebRequest webRequest = CommunicationHelper.PrepareRequest(Constants.OP_GET_SINGLE_SCORE, GameType);
            webRequest.Headers.Add("X-ver", Constants.FILE_VERSION_SINGLE_SCORE.ToString());
            webRequest.Headers.Add("X-pl", Constants.PLATFORM);
            webRequest.Headers.Add("X-id", simpleScore.ScoreId.ToString());

            Stream requestStream = webRequest.GetRequestStream();
            // The request has no body; the stream is only opened and closed.
            requestStream.Close();

            // isRead is set just before the response is handled, because it alone decides whether
            // HandleResponse parses the body.
            this.isRead = true;
            CommunicationHelper.HandleResponse(webRequest, this);

            return readScoreTable;
        }

        public override void WriteSingleScore(SimpleScore simpleScore, ScoreTable scoreTable) {
            HttpWebRequest webRequest = CommunicationHelper.PrepareRequest(Constants.OP_SINGLE_SCORE_SUBMIT, GameType);
            webRequest.Headers.Add("X-ver", Constants.FILE_VERSION_SINGLE_SCORE.ToString());
            webRequest.Headers.Add("X-pl", Constants.PLATFORM);
            Stream requestStream = webRequest.GetRequestStream();

            WriteFields(requestStream, simpleScore, scoreTable);
            requestStream.Close();
            this.isRead = false;
            CommunicationHelper.HandleResponse(webRequest, this);
        }

        public void HandleResponse(Stream responseStream) {
            if (!isRead) return;
            readScoreTable = ReadFields(responseStream, Constants.FILE_VERSION_SINGLE_SCORE);
        }

        public void CheckCredentials(string username, string password) {
            string storedUsername = Constants.Username;
            string storedPassword = Constants.Password;
            // The given credentials sit in the shared Constants only for this request; the finally
            // block puts the stored pair back even if the request throws.
            Constants.Username = username;
            Constants.Password = password;
            try {
                // GameType is not restored afterwards, so it stays "54" once this method returns.
                GameType = "54";

                HttpWebRequest webRequest = CommunicationHelper.PrepareRequest(Constants.OP_CHECK_CREDENTIALS, GameType);
                Stream requestStream = webRequest.GetRequestStream();

                SimpleScore dummySimpleScore = new SimpleScore();
                // The dummy record carries only the name, with an empty ScoreTable(4) beside it.
                dummySimpleScore.Name = Constants.Username;

                WriteFields(requestStream, dummySimpleScore, new ScoreTable(4));
                requestStream.Close();

                this.isRead = false;
                CommunicationHelper.HandleResponse(webRequest, this);
            } finally {
                Constants.Username = storedUsername;
                Constants.Password = storedPassword;
            }
        }
    }
}
