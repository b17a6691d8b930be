/*
 * Runs messages through the started server's RabbitMQ pollers. Deliver opens a fresh queue, has
 * RabbitMQHolder start a poller on it and publishes one message whose Type property names its
 * kind. It runs the test's check while that poller is live, then stops the poller and deletes the
 * queue. WaitFor rereads a value every 200 ms for up to 30 seconds until its condition holds. The
 * first test waits for the stored clinic request to reach Completed. The second waits for a bad
 * body to reach the queue of a temporary error exchange.
 */
using System.Text;
using DORVEZO.Server;
using RabbitMQ.Client;
using VCLib.SDProcessing;

namespace Dorvezo.Tests;

/// <summary>The RabbitMQ pollers of the started program, against the broker on 127.0.0.1 that .ci/run starts.</summary>
public class RabbitMqTests
{
	static readonly ConnectionFactory Broker = new ConnectionFactory { HostName = "127.0.0.1", UserName = "guest", Password = "guest" };

	[Fact]
	public void ARequestResultOnTheQueueCompletesTheClinicRequestWithItsFile()
	{
		ServerStart.Host.ToString();
		var login = new LOGIN_INFO();
		login.Save();
		var card = new CARD_FILE { LoginInfo = login };
		card.Save();
		var link = new CARD_FILE_REMOTE_SERVER { CardFile = card };
		link.PatientId.Value = Guid.NewGuid();
		link.Save();
		var request = new LPU_REQUEST();
		request.SelectedDeliveryMethod.Value = DeliveryMethod.Personally;
		request.Save();

		// message_id points back to the saved request and patient_id to the card's remote link.
		// The file content goes as base64, and the stored file must hold the decoded bytes.
		var message = DataObject.GetNewInstance("request_result");
		message.SetGuid("message_id", request.LpuRequestID.Value);
		message.SetGuid("patient_id", link.PatientId.Value);
		var type = message.SetList("request_types").Add("request_type");
		type.SetString("code", "1");
		var file = type.SetList("files").Add("file");
		file.SetString("name", "справка.pdf");
		file.SetString("content", Convert.ToBase64String(Encoding.UTF8.GetBytes("%PDF")));
		file.SetInt("is_sign", 0);
		LPU_REQUEST stored = null;
		// The check rereads the request by its key until the poller has set it to Completed. It
		// keeps the result in stored for the assertions made after the poller is stopped.
		Deliver("DORVEZORequests", null, message.Name, DataObject.SerializeToByteArray(message), queue => stored = WaitFor(() => (LPU_REQUEST)BaseObject.GetInstance(LPU_REQUEST._Entity, request.LpuRequestID.Value), r => r.Status.Value == (int)LpuRequestStatus.Completed));

		var storedFile = (REMOTE_SERVER_REQUEST_FILE)Assert.Single(stored.RemoteServerRequestFiles);
		Assert.Equal("справка.pdf", storedFile.Name.Value);
		Assert.Equal("%PDF", Encoding.UTF8.GetString(storedFile.Content.Value));
		var notice = (USER_NOTIFICATION)Assert.Single(((LOGIN_INFO)BaseObject.GetInstance(LOGIN_INFO._Entity, login.LoginInfoID.Value)).UserNotifications);
		Assert.Contains("Вы можете скачать готовые справки", notice.NotificationText.Value);
	}

	[Fact]
	public void AMessageItsProcessFailsOnIsMovedToTheErrorExchange()
	{
		ServerStart.Host.ToString();
		string errors = "dorvezo.tests.errors." + Guid.NewGuid().ToString("N");
		using (var connection = Broker.CreateConnection())
		using (var channel = connection.CreateModel())
		{
			// The exchange is non-durable and auto-deleting, with a unique name. Its server-named
			// queue is bound on request_creating_response, the same string published as the
			// message type.
			channel.ExchangeDeclare(errors, ExchangeType.Direct, false, true);
			string errorQueue = channel.QueueDeclare().QueueName;
			channel.QueueBind(errorQueue, errors, "request_creating_response");

			// The body is an unfinished XML fragment, so processing it fails. The check expects
			// the exact bytes on the error queue and nothing left on the source queue.
			Deliver("DORVEZORequests", errors, "request_creating_response", Encoding.UTF8.GetBytes("<data name="), queue =>
			{
				var moved = WaitFor(() => channel.BasicGet(errorQueue, true), m => m != null);
				Assert.Equal("<data name=", Encoding.UTF8.GetString(moved.Body.ToArray()));
				Assert.Equal(0u, channel.MessageCount(queue));
			});
		}
	}

	/// <summary>
	/// Starts a poller of a new queue in the started program (RabbitMQHolder.StartQueue), publishes the message on
	/// it and runs the check while the poller runs; then stops the poller and deletes the queue.
	/// </summary>
	static void Deliver(string process, string errorExchange, string type, byte[] body, Action<string> check)
	{
		string queue = "dorvezo.tests." + Guid.NewGuid().ToString("N");
		using (var connection = Broker.CreateConnection())
		using (var channel = connection.CreateModel())
		{
			// The queue is neither exclusive nor auto-deleted, so the finally block has to delete
			// it even when the check throws.
			channel.QueueDeclare(queue, false, false, false, null);
			RabbitMQHolder.CurrentHolder.StartQueue(queue, Broker.HostName, Broker.UserName, Broker.Password, process, errorExchange);
			try
			{
				var properties = channel.CreateBasicProperties();
				properties.Type = type;
				channel.BasicPublish("", queue, properties, body);
				check(queue);
			}
			finally
			{
				((RabbitMQHolder.QueueFactory)RabbitMQHolder.CurrentHolder[queue]).StopQueue(TimeSpan.FromSeconds(10));
				channel.QueueDelete(queue);
			}
		}
	}

	static T WaitFor<T>(Func<T> read, Func<T, bool> done)
	{
		var until = DateTime.UtcNow.AddSeconds(30);
		T value = read();
		while (!done(value) && DateTime.UtcNow < until)
		{
			Thread.Sleep(200);
			value = read();
		}
		// Asserting once more after the loop is what turns a timeout into a test failure.
		Assert.True(done(value));
		return value;
	}
}
