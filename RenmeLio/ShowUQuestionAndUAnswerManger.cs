/*
 * Builds a new X_Users holding the password, question and answer that LosePassWordService returns
 * for a user name.
 */
using MelvaRix;
using BrariVio;

namespace RenmeLio
{
    public class ShowUQuestionAndUAnswerManger
    {
        private LosePassWordService losepass = new LosePassWordService();

        public X_Users ShowQuestionAndAnswer(string uname)
        {
            X_Users xusers = new X_Users();
            // GetUQuestionAndUAnswer runs once per field, so one name costs three calls.
            xusers.Upass = losepass.GetUQuestionAndUAnswer(uname).Upass;
            xusers.Uquestion = losepass.GetUQuestionAndUAnswer(uname).Uquestion;
            xusers.Uanswer = losepass.GetUQuestionAndUAnswer(uname).Uanswer;
            return xusers;
        }

    }
}
