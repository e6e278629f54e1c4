/*
 * Fetches a page of high scores from the server. The operation is chosen from the flags, with an
 * id lookup taking precedence over my scores, and my scores over all scores. The options go out as
 * headers, with a body of one encoded zero int. HandleResponse parses the response stream into
 * highScores. After an id lookup it moves PageNumber to the page of the first record returned and
 * clears the id, so the next read is an ordinary paged read. Writing throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Yamb.Util;
using System.Net;

namespace Yamb.LocalScore {
    public class HighScoreHttpHandler : HighScoreHandler, IResponseHandlable {
        public override List<SimpleScore> ReadHighScores() {
            // A new list each call, because ReadFields only appends.
            highScores = new List<SimpleScore>();
            HttpWebRequest webRequest = CommunicationHelper.PrepareRequest(
                myInHighScores > 0 ? Constants.OP_GET_MY_IN_HIGH_SCORES :
                (myScoresOnly ? Constants.OP_GET_MY_HIGH_SCORES : Constants.OP_GET_HIGH_SCORES), gameType);
            webRequest.Headers.Add("X-ver", Constants.FILE_VERSION_HIGH_SCORE.ToString());
            webRequest.Headers.Add("X-pl", Constants.PLATFORM);
            webRequest.Headers.Add("X-pg", PageNumber.ToString());
            if (myScoresOnly) {
                webRequest.Headers.Add("X-user", Constants.Username);
            }
            if (myInHighScores > 0) {
                webRequest.Headers.Add("X-id", myInHighScores.ToString());
            }
            if (monthlyScores) {
                // The year is padded to four digits and the month to two, giving six digits in
                // all.
                webRequest.Headers.Add("X-ym",
                    String.Format("{0:0000}", DateTime.Today.Year) +
                    String.Format("{0:00}", DateTime.Today.Month));
            }
            if (SortCriteria != null) {
                webRequest.Headers.Add("X-sort", SortCriteria);
                webRequest.Headers.Add("X-sortasc", SortAscending.ToString());
            }

            Stream outputStream = webRequest.GetRequestStream();
            FileHelper.WriteInt(outputStream, 0);
            outputStream.Close();

            // highScores is returned as HandleResponse leaves it, or as the empty list made above
            // if no response is parsed.
            CommunicationHelper.HandleResponse(webRequest, this);

            return highScores;
        }

        public override void WriteHighScores() {
            throw new NotSupportedException();
        }

        public void HandleResponse(Stream responseStream) {
            ReadFields(responseStream, Constants.FILE_VERSION_HIGH_SCORE);
            // calculate page number on which the current's player scores appear
            if (myInHighScores > 0 && highScores.Count > 0) {
                // With record No 23 and a page size of 10, the page is (23 - 1) / 10 + 1 = 3.
                PageNumber = (highScores[0].No - 1) / Constants.HIGH_SCORE_PAGE_SIZE + 1;
                // Clearing the id makes the next read use PageNumber instead of another id lookup.
                myInHighScores = 0;
            }
        }
    }
}
