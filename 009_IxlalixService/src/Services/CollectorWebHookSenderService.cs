/*
 * Sends a JSON webhook reply to each registered callback URI once a SignalR hub reports that its
 * collector has finished. The constructor builds the hub URL from the configured API base address,
 * connects, and registers a progress handler. AddCollector records collector id and reply URI
 * pairs in a set shared with that handler and guarded by a lock. When a Ready or Error status
 * arrives, the handler copies the matching pairs, posts a completion DTO to each, and then removes
 * it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Ixlalix.Shared.Dto;
using Ixlalix.Shared.Dto.Responses;
using Ixlalix.Shared.Model.Meta;
using Ixlalix.Shared.Service;

namespace Ixlalix.Service.Services
{
  public class CollectorWebHookSenderService : ICollectorWebHookSenderService
  {
    private readonly ILogger<ICollectorWebHookSenderService> logger;
    private readonly IIxlalixConfigurationService ixlalixConfigurationService;
    private readonly IHttpClientFactory httpClientFactory;
    /// <summary>
    /// Because ReplySubscriber compares by value, adding the same id and URI twice keeps one entry,
    /// while one id with two URIs keeps both, and each of them gets a reply.
    /// </summary>
    private HashSet<ReplySubscriber> subscribers = new();
    private readonly object subscribersLock = new();
    private string signalrHubApiUrl = string.Empty;
    private HubConnection? connection;

    public CollectorWebHookSenderService(ILogger<ICollectorWebHookSenderService> logger,
      IIxlalixConfigurationService ixlalixConfigurationService, IHttpClientFactory httpClientFactory,
      IHostApplicationLifetime applicationLifetime)
    {
      this.logger = logger ?? throw new ArgumentException(nameof(logger));
      this.ixlalixConfigurationService =
        ixlalixConfigurationService ?? throw new ArgumentException(nameof(ixlalixConfigurationService));
      this.httpClientFactory = httpClientFactory ?? throw new ArgumentException(nameof(httpClientFactory));
      // The hub URL is the base address with "/api/hub" appended, read once and kept for the
      // service's lifetime.
      signalrHubApiUrl = this.ixlalixConfigurationService.GetConfiguration().ApiBaseAddress + @"/api/hub";
      StartConnection();
      // The hub connection reconnects by itself; it is closed first, so the server's stop doesn't wait on it.
      applicationLifetime.ApplicationStopping.Register(() => connection?.StopAsync().GetAwaiter().GetResult());
    }

    public void AddCollector(string CollectorId, string replyUri)
    {
      try
      {
        lock (subscribersLock)
        {
          // The pair is stored before the connection check, so it stays registered even if
          // starting the hub below throws.
          subscribers.Add(new ReplySubscriber(CollectorId, replyUri));
        }
        // A hub that was unreachable so far is connected when a reply is first needed.
        if (connection?.State == HubConnectionState.Disconnected)
        {
          connection.StartAsync().GetAwaiter().GetResult();
        }
      }
      catch (Exception ex)
      {
        // Errors are logged and not rethrown, so callers of AddCollector never see a connection
        // failure.
        logger.LogError(ex.ToString());
      }
    }

    private void StartConnection()
    {
      connection = new HubConnectionBuilder()
        .WithUrl(signalrHubApiUrl)
        .WithAutomaticReconnect()
        .Build();

      // The client pings every 30 seconds and treats the connection as lost if nothing arrives
      // from the server for two minutes.
      connection.KeepAliveInterval = TimeSpan.FromSeconds(30);
      connection.ServerTimeout = TimeSpan.FromMinutes(2);

      connection.On<string, decimal, CollectorStatus, string>("ReceiveProgress",
        async (collectorId, durationSeconds, status, errorMessage) =>
        {
      // Other statuses are ignored, so subscribers stay registered until a final status arrives.
      if (status == CollectorStatus.Ready || status == CollectorStatus.Error)
          {
            List<ReplySubscriber> matching;
            lock (subscribersLock)
            {
              // The matches are copied under the lock because C# does not allow an await inside a
              // lock body, and the sends below must not hold the lock.
              matching = subscribers.Where(x => x.CollectorId == collectorId).ToList();
            }
            foreach (var subscriber in matching)
    {
      await SendReplyAsync(subscriber, status, errorMessage);
              lock (subscribersLock)
              {
                // Removal follows the send attempt, and SendReplyAsync catches its own errors, so
                // a subscriber is removed even when its POST fails.
                subscribers.Remove(subscriber);
              }
    }
          }
        });
      try
      {
        connection.StartAsync().GetAwaiter().GetResult();
      }
      catch (Exception ex)
      {
        // An unreachable hub doesn't stop the service being created; AddCollector connects later.
        logger.LogError(ex.ToString());
      }
    }

    private async Task SendReplyAsync(ReplySubscriber subscriber, CollectorStatus status, string errorMessage)
    {
      CollectorCompleteResponseDto completeResponseDto = null;

      // A subscriber with a null or empty URI gets no POST but is still removed by the caller.
      if (string.IsNullOrEmpty(subscriber.ReplyUri))
      {
        return;
      }

      completeResponseDto = new CollectorCompleteResponseDto()
      {
        CollectorId = subscriber.CollectorId,
        Status = status.ToString(),
        ErrorMessage = errorMessage,
        ReplyTimestamp = DateTime.Now
      };

      try
      {
        var client = httpClientFactory.CreateClient();

        // Any HTTP response counts as sent, whatever its status code; only exceptions are logged
        // as errors.
        using (var response = await client.PostAsync(subscriber.ReplyUri,
                 new StringContent(JsonSerializer.Serialize(completeResponseDto), Encoding.UTF8,
                   @"application/json")))
        {
          logger.LogInformation(@"CollectorWebHookSenderService: Sent reply to " + subscriber.ReplyUri + " for " +
                                subscriber.CollectorId);
        }
      }
      catch (Exception ex)
      {
        logger.LogError(@"CollectorWebHookSenderService: Error while sending CollectorCompleteResponseDto DTO to " +
                        subscriber.ReplyUri + " for " + subscriber.CollectorId + " : " + ex.Message);
      }
    }

    /// <summary>
    /// Equals and GetHashCode compare both fields, so HashSet.Remove finds the entry copied from
    /// the set even though it is a different call site's reference.
    /// </summary>
    private class ReplySubscriber
    {
      public ReplySubscriber(string collectorId, string replyUri)
      {
        CollectorId = collectorId;
        ReplyUri = replyUri;
      }

      public string CollectorId { get; init; }
      public string ReplyUri { get; init; }

      public override bool Equals(object? obj)
      {
        return obj is ReplySubscriber other &&
               CollectorId == other.CollectorId &&
               ReplyUri == other.ReplyUri;
      }

      public override int GetHashCode()
      {
        return HashCode.Combine(CollectorId, ReplyUri);
      }
    }
  }
}
