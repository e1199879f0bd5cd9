/*
 * Checks Bridge's binary I2C and platform-info exchanges against FakeBridgeDevice. The fake
 * records each frame and answers it from inside Write, so every call here finishes before it
 * returns. The last test attaches no fake and covers a failed open.
 */
using Welrevex;
using Xunit;

namespace PowerEvalXpress.Tests;

public class BridgeProtocolTests
{
    [Fact]
    public void I2CWriteThenReadSendsTheProtocolFramesAndReturnsTheWord()
    {
        var bridge = new Bridge();
        FakeBridgeDevice device = FakeBridgeDevice.AttachTo(bridge);

        Assert.Equal(Bridge.ResponseStatus.SuccessfulResponse, bridge.I2CWrite(0, 0x68, new byte[] { 0x14, 0x34, 0x12 }));
        Bridge.I2CResponse read = bridge.I2CRead(0, 0x68, 2, 0x14);

        // Write frame: 0x06 counts the bytes after it, 0x22 is command 34, 0x00 the bus, 0x68 the
        // chip, 0x14 the register, and 0x34 0x12 is the word 0x1234 sent low byte first.
        Assert.Equal(new byte[] { 0x06, 0x22, 0x00, 0x68, 0x14, 0x34, 0x12 }, device.Sent[0]);
        // Read frame: five following bytes, command 33, bus 0, chip 0x68, count 2, register 0x14.
        // The fake returns the two bytes the write stored.
        Assert.Equal(new byte[] { 0x05, 0x21, 0x00, 0x68, 0x02, 0x14 }, device.Sent[1]);
        Assert.Equal(Bridge.ResponseStatus.SuccessfulResponse, read.Status);
        Assert.Equal(new byte[] { 0x34, 0x12 }, read.Data);
    }

    [Fact]
    public void FailedRepliesGiveTheirStatusAndNoData()
    {
        var bridge = new Bridge();
        FakeBridgeDevice device = FakeBridgeDevice.AttachTo(bridge);

        // A nonzero status comes back with an empty payload. Bridge passes the status through and
        // leaves Data null.
        device.Status = 5;
        Bridge.I2CResponse refused = bridge.I2CRead(0, 0x68, 2, 0x14);
        Assert.Equal((Bridge.ResponseStatus)5, refused.Status);
        Assert.Null(refused.Data);

        // With Silent set there is no reply at all, which Bridge reports as Timeout.
        device.Silent = true;
        Bridge.I2CResponse unanswered = bridge.I2CRead(0, 0x68, 2, 0x14);
        Assert.Equal(Bridge.ResponseStatus.Timeout, unanswered.Status);
        Assert.Null(unanswered.Data);
    }

    [Fact]
    public void GetPlatformInfoParsesNameAndVersion()
    {
        var bridge = new Bridge();
        FakeBridgeDevice device = FakeBridgeDevice.AttachTo(bridge);
        device.PlatformInfo = "Board\n1.1.7";

        Bridge.PlatformInfoResponse response = bridge.GetPlatformInfo();

        Assert.Equal(new byte[] { 0x01, 0x02 }, device.Sent[0]);
        Assert.Equal(Bridge.ResponseStatus.SuccessfulResponse, response.Status);
        Assert.Equal("Board 1.1.7", response.Info.ToString());
    }

    [Fact]
    public void OpenOnADeviceThatCannotBeOpenedIsComPortUnavailable()
    {
        var bridge = new Bridge();

        // The open fails, and later requests on the same bridge report the same status.
        Assert.Equal(Bridge.ResponseStatus.ComPortUnavailable, bridge.Open("/dev/no-such-bridge"));
        Assert.Equal(Bridge.ResponseStatus.ComPortUnavailable, bridge.GetPlatformInfo().Status);
    }
}
