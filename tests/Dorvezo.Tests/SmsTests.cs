/*
 * Pushes an SMS through the server's SendingSmsHolder to an SmsGate listener at the configured
 * SmsGateUrl. It then waits until the stored record reads Delivered. Every 100 ms, for up to 10
 * seconds, the loop wakes the holder's sending and delivery-checking threads rather than waiting
 * for them.
 */
using System.Configuration;
using System.Diagnostics;
using DORVEZO.Server;
using SmsGateway;
using VCLib.Common;

namespace Dorvezo.Tests;

/// <summary>SendingSmsHolder's loops: a queued message goes to the SMS gateway and its delivery comes back.</summary>
public class SmsTests
{
	[Fact]
	public void QueuedSmsIsSentToTheGatewayAndItsDeliveryStored()
	{
		ServerStart.Host.ToString();
		var holder = (SendingSmsHolder)Component.Find(SendingSmsHolder.Key);
		// A random phone number keeps the Query below to this test's single record.
		string phone = "79" + Random.Shared.NextInt64(100000000, 999999999);
		string text = "Код " + Guid.NewGuid().ToString("N").Substring(0, 6);

		using (var gate = new SmsGate(ConfigurationManager.AppSettings["SmsGateUrl"]))
		{
			Assert.True(holder.PushNewSms(text, phone, null, SENDING_SMS_INFO._MessageType._0));
			var sms = (SENDING_SMS_INFO)Assert.Single(new Query(SENDING_SMS_INFO._Entity,
				new Criteria { new Criterion(SENDING_SMS_INFO.siaTelephoneNumber, new ConstOperand(phone)) }).Run());
			int id = sms.SendingSmsInfoID.Value;

			var watch = Stopwatch.StartNew();
			while (Stored(id).SendingStatus.Value != (int)SendingStatus.Delivered && watch.Elapsed < TimeSpan.FromSeconds(10))
			{
				holder.WakeUpSendingSmsThread();
				holder.WakeUpSmsDeliveryCheckingThread();
				Thread.Sleep(100);
			}

			var received = Assert.Single(gate.Received, m => m.Sms == id.ToString());
			Assert.Equal((phone, text, "dorvezo", "DORVEZO"), (received.Phone, received.Text, received.Client, received.Sender));
			var stored = Stored(id);
			Assert.Equal((int)SendingStatus.Delivered, stored.SendingStatus.Value);
			// Only the minute is compared, so seconds between the gateway's receive time and the
			// stored delivery time do not matter.
			Assert.Equal(received.Received.ToString("yyMMddHHmm"), stored.DeliveryEndDateTime.Value.ToString("yyMMddHHmm"));
		}
	}

	static SENDING_SMS_INFO Stored(int id)
	{
		return (SENDING_SMS_INFO)BaseObject.GetInstance(SENDING_SMS_INFO._Entity, id);
	}
}
