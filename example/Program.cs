/*
 * Calls each business-layer manager once and prints what it returns. The order matters because
 * later calls depend on earlier ones. The account that RegOk creates is what the second SearchOk,
 * both logins and the password lookup find. The hard-coded ids 1 and 2 assume that the two
 * messages just sent were numbered 1 and 2.
 */
using System;
using MelvaRix;
using RenmeLio;

namespace Example
{
    /// <summary>
    /// Runs the eight jobs of the business layer once, as a front end would.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            Console.WriteLine("SearchOk(\"zhangsan\"): " + new SearchUNameManger().SearchOk("zhangsan"));
            Console.WriteLine("RegOk(\"zhangsan\", ...): " + new RegUserManger().RegOk("zhangsan", "mima123", "我的小学？", "实验小学", "2026-12-13 10:00"));
            // Repeated after RegOk so that its output can be compared with the first call, now
            // that the name is registered.
            Console.WriteLine("SearchOk(\"zhangsan\"): " + new SearchUNameManger().SearchOk("zhangsan"));
            Console.WriteLine("LoginOk(\"zhangsan\", \"mima123\"): " + new UserLoginManger().LoginOk("zhangsan", "mima123"));
            Console.WriteLine("LoginOk(\"zhangsan\", \"wrong\"): " + new UserLoginManger().LoginOk("zhangsan", "wrong"));
            X_Users user = new ShowUQuestionAndUAnswerManger().ShowQuestionAndAnswer("zhangsan");
            Console.WriteLine("ShowQuestionAndAnswer(\"zhangsan\"): " + user.Upass + ", " + user.Uquestion + ", " + user.Uanswer);
            Console.WriteLine("NewMessageOk(sent, 1): " + new NewMessageManger().NewMessageOk("已发送", "zhangsan", "lisi", "你好", "明天一起吃饭吧。", "2026-12-13 10:05"));
            Console.WriteLine("NewMessageOk(saved, 2): " + new NewMessageManger().NewMessageOk("草稿", "zhangsan", "lisi", "Draft", "To be finished.", "2026-12-13 10:06"));
            Console.WriteLine("ShowMessage(1): " + new ShowMessageManger().ShowMessage(1).Mneirong);
            Console.WriteLine("DelShouJianMessOk(\"1\"): " + new DelShouJianMessageManger().DelShouJianMessOk("1"));
            Console.WriteLine("DelFaJianMessOk(\"2\"): " + new DelFaJianMessageManger().DelFaJianMessOk("2"));
            // The second delete of the same id shows the result for a message that is already
            // gone.
            Console.WriteLine("DelFaJianMessOk(\"2\"): " + new DelFaJianMessageManger().DelFaJianMessOk("2"));
        }
    }
}
