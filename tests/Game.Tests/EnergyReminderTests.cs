/*
 * Tests the local notifications scheduled on pause and cancelled on resume, and the energy refill
 * by the clock. The notification calls are read back from the console, which is swapped for a
 * buffer and restored in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The energy reminders and the refill by the clock. The device notifications are printed
/// as they would be sent.
/// </summary>
public class EnergyReminderTests : GameTest
{
    [Fact]
    public void LeavingSchedulesTheRefillAndTheEnabledRemindersAndComingBackCancelsJustThose()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Func<string[]> sent = () =>
        {
            // Keeps only the notification lines and drops their first 20 characters, which are the
            // tag and the space after it. The buffer is cleared so each call returns only what was
            // printed since the last call.
            string[] lines = output.ToString().Split('\n').Where(l => l.StartsWith("[LocalNotification]")).Select(l => l.Substring(20).Trim()).ToArray();
            output.GetStringBuilder().Clear();
            return lines;
        };
        try
        {
            StartGame();
            EngineLoop.Run(1f);
            // Starting the game cancels one notification for each NotificationsID name, in enum
            // order.
            Assert.Equal(Enum.GetNames(typeof(NotificationsID)).Select(id => "cancel " + id), sent());

            EngineLoop.SendApplicationMessage("OnApplicationPause", true);
            // With full energy and no reminder enabled, pausing schedules nothing.
            Assert.Empty(sent());

            EnergySystemManager.Instance.Spend();
            EnergySystemManager.Instance.Spend();
            ConfigurationLoader.Configuration.notification2_enabled = true;
            ConfigurationLoader.Configuration.notification2_trigger_days = 3;
            ConfigurationLoader.Configuration.notification2_message = "Come back";
            EngineLoop.Step(EngineLoop.FrameTime);
            EngineLoop.SendApplicationMessage("OnApplicationPause", true);
            string[] scheduled = sent();
            Assert.Equal(2, scheduled.Length);
            Match energy = Regex.Match(scheduled[0], @"^schedule ENERGY in (\d+) s: ");
            Assert.True(energy.Success, scheduled[0]);
            // The two spent units refill in about 1200 s. The custom reminder waits 3 days, which
            // is 3 × 86400 = 259200 s.
            Assert.InRange(int.Parse(energy.Groups[1].Value), 1190, 1200);
            Assert.Equal("schedule CUSTOM2 in 259200 s: OBROTRA Unleashed / Come back", scheduled[1]);

            EngineLoop.SendApplicationMessage("OnApplicationPause", false);
            // Resuming cancels only the two notifications that were scheduled.
            Assert.Equal(new[] { "cancel ENERGY", "cancel CUSTOM2" }, sent());
        }
        finally
        {
            Console.SetOut(console);
        }
    }

    [Fact]
    public void ARefilledUnitKeepsTheTimeRunTowardTheNext()
    {
        StartGame();
        EngineLoop.Run(1f);
        EnergySystemManager energy = EnergySystemManager.Instance;
        energy.Spend();
        energy.Spend();
        GameDataLoader.GameData.energy_system_LastUse = DateTime.UtcNow.AddSeconds(-1150);
        EngineLoop.Run(0.1f);
        Assert.Equal(energy.TotalUnits - 1, energy.CurrentUnits);
        // The numbers fit 600 s per unit. 1150 s since the last use refills one unit and carries
        // 550 s forward, leaving 50 s until the next.
        Assert.InRange(energy.TimeUntilNextUnitCharged.TotalSeconds, 49, 50);
    }
}
