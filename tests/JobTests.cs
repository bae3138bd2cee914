using System;
using System.IO;
using MelvaRix;
using RenmeLio;
using SqlServer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on the port that App.config names, with the project's script.
    /// </summary>
    public class StandInFixture
    {
        /// <summary>
        /// Counts the messages sent through Send. It equals the newest message id only while every
        /// message in the shared database goes through Send, which is why all tests send through
        /// the fixture.
        /// </summary>
        private int sent;

        public StandInFixture()
        {
            SqlServerStandIn.Start(14330, Path.Combine(AppContext.BaseDirectory, "WelberelMessage.sql"));
        }

        /// <summary>
        /// Sends a message and returns its id: the database numbers messages from 1 in the order sent.
        /// </summary>
        public int Send(string neirong)
        {
            Assert.True(new NewMessageManger().NewMessageOk("已发送", "zhangsan", "lisi", "标题", neirong, "2026-12-13 10:00"));
            return ++sent;
        }
    }

    public class JobTests : IClassFixture<StandInFixture>
    {
        private StandInFixture standIn;

        public JobTests(StandInFixture standIn)
        {
            this.standIn = standIn;
        }

        [Fact]
        public void RegisteredNameIsTaken()
        {
            // SearchOk answers true for a free name, so once the name is registered it must answer
            // false.
            Assert.True(new RegUserManger().RegOk("reg", "p", "q", "a", "2026-12-13"));
            Assert.False(new SearchUNameManger().SearchOk("reg"));
        }

        [Fact]
        public void UnusedNameIsFree()
        {
            Assert.True(new SearchUNameManger().SearchOk("nobody"));
        }

        [Fact]
        public void LoginNeedsTheRightPassword()
        {
            new RegUserManger().RegOk("login", "right", "q", "a", "2026-12-13");
            Assert.True(new UserLoginManger().LoginOk("login", "right"));
            Assert.False(new UserLoginManger().LoginOk("login", "wrong"));
        }

        [Fact]
        public void LostPasswordShowsPasswordQuestionAndAnswer()
        {
            new RegUserManger().RegOk("lose", "mima", "我的小学？", "实验小学", "2026-12-13");
            X_Users user = new ShowUQuestionAndUAnswerManger().ShowQuestionAndAnswer("lose");
            Assert.Equal("mima", user.Upass);
            Assert.Equal("我的小学？", user.Uquestion);
            Assert.Equal("实验小学", user.Uanswer);
            Assert.Null(new ShowUQuestionAndUAnswerManger().ShowQuestionAndAnswer("nobody").Upass);
        }

        [Fact]
        public void SentMessageReadsBack()
        {
            // The 5000 extra characters make the request and the reply span several packets, so
            // this checks that long text survives the round trip.
            string neirong = "明天一起吃饭吧。" + new string('长', 5000);
            Assert.Equal(neirong, new ShowMessageManger().ShowMessage(standIn.Send(neirong)).Mneirong);
            // No message has id 0, so the returned object has null content rather than the call
            // failing.
            Assert.Null(new ShowMessageManger().ShowMessage(0).Mneirong);
        }

        [Fact]
        public void InboxDeletesAMessageOnce()
        {
            string id = standIn.Send("inbox").ToString();
            Assert.True(new DelShouJianMessageManger().DelShouJianMessOk(id));
            // The row is already deleted, so the second call returns false.
            Assert.False(new DelShouJianMessageManger().DelShouJianMessOk(id));
        }

        [Fact]
        public void OutboxDeletesAMessageOnce()
        {
            string id = standIn.Send("outbox").ToString();
            Assert.True(new DelFaJianMessageManger().DelFaJianMessOk(id));
            Assert.False(new DelFaJianMessageManger().DelFaJianMessOk(id));
        }
    }
}
