using System;
using JalraLix.Base;
using Xunit;

namespace JalraLix.Tests
{
    public class RelayTests
    {
        [Theory]
        [InlineData(RemoteDataClient.Message.APP_LAUNCH, RemoteEventMode.ActiveMenu)]
        [InlineData(RemoteDataClient.Message.APP_QUIT, RemoteEventMode.TerminateApp)]
        [InlineData(RemoteDataClient.Message.OTHER, RemoteEventMode.ActiveWindow)]
        public void MessageReachesHandlerAsTheModeTheWindowActsOn(int message, RemoteEventMode expected)
        {
            RemoteDataInfo info = new RemoteDataInfo();
            RemoteDataInfo.RemoteDataInfoEventArg received = null;
            info.OnTrance += e => received = e;

            info.DataTrance(message, "TextScale");

            Assert.Equal(expected, (RemoteEventMode)received.Mode);
            Assert.Equal("TextScale", received.Message);
        }

        [Fact]
        public void ThrowingHandlerDoesNotReachTheSender()
        {
            RemoteDataInfo info = new RemoteDataInfo();
            info.OnTrance += e => throw new InvalidOperationException();

            info.DataTrance(RemoteDataClient.Message.OTHER, string.Empty);
        }
    }
}
