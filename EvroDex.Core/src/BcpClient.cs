/*
 * Sends BCP requests to a BcpDevice and pairs each request with the next message read back, one
 * exchange at a time. A single-slot semaphore serializes these exchanges. SendMultiRequest holds
 * the semaphore for the whole of its callback and hands out a Guid token, and requests that carry
 * this token skip the lock so they can run inside the held section. Each exchange converts the
 * request to a message, writes it, waits for a reply with a timeout and builds the response
 * through BcpResponseFactory.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Platform;

namespace EvroDex.Core
{
	public class BcpClient
	{
		private readonly BcpDevice _device;
		/// <summary>
		/// The initial and maximum count are both 1, so only one request/response exchange or
		/// multi-request sequence can hold the semaphore at a time.
		/// </summary>
		private readonly SemaphoreSlim _maxConcurrentRequestResponseLock;
		/// <summary>
		/// Holds the token of the running multi-request sequence, or default(Guid) when no sequence
		/// is active.
		/// </summary>
		private Guid _multiRequestToken;

		public BcpClient(BcpDevice device)
		{
			_device = device;
			_maxConcurrentRequestResponseLock = new SemaphoreSlim(1, 1);
		}

		public string LogIdentifier { get { return "BcpClient(" + GetHashCode() + ")"; } }
		public int DeviceId { get { return _device.DeviceId; } }

		public async Task<TExpectedResponse> SendRequest<TExpectedResponse>(BcpRequest request, Guid multiRequestToken = default(Guid))
			where TExpectedResponse : BcpResponse
		{
			// A request bypasses the lock only when its token is not default(Guid) and equals the
			// active token. A token from a sequence that has ended no longer matches, so that
			// request takes the lock as usual.
			bool isMultiRequest = multiRequestToken != default(Guid) && _multiRequestToken == multiRequestToken;
			return await SendRequest<TExpectedResponse>(request, !isMultiRequest).ConfigureAwait(false);
		}

		public async Task<BcpResponse> SendRequest(BcpRequest request, Guid multiRequestToken = default(Guid))
		{
			bool isMultiRequest = multiRequestToken != default(Guid) && _multiRequestToken == multiRequestToken;
			return await SendRequest(request, !isMultiRequest).ConfigureAwait(false);
		}

		public async Task<IList<BcpResponse>> SendSequenceOfRequests(IList<BcpRequest> requests)
		{
			var responses = new List<BcpResponse>();

			await SendMultiRequest(async (Guid token) =>
			{
				foreach (var request in requests)
				{
					var response = await SendRequest(request, token).ConfigureAwait(false);
					responses.Add(response);
				}
			}
			).ConfigureAwait(false);

			return responses;
		}

		/// <summary>
		/// Begins a multi request sequence. Sequential requests with the same <see cref="Guid"/> won't be synchronized individually.
		/// </summary>
		/// <param name="multiRequestCallback">The multi request handler with <see cref="Guid"/> for the requests.</param>
		public async Task SendMultiRequest(Func<Guid, Task> multiRequestCallback)
		{
			try
			{
				await _maxConcurrentRequestResponseLock.WaitAsync().ConfigureAwait(false);
				_multiRequestToken = Guid.NewGuid();
				Mvx.TaggedTrace(LogIdentifier, "Beginning multi request sequence");
				// The callback runs while the lock is held, so its requests must pass this token.
				// A request without the token waits on the same semaphore, which is not released
				// until this callback completes.
				await multiRequestCallback(_multiRequestToken);
			}
			finally
			{
				Mvx.TaggedTrace(LogIdentifier, "Ending multi request sequence");
				// The token is reset before the semaphore is released, so a later request that
				// reuses this token no longer skips the lock.
				_multiRequestToken = default(Guid);
				_maxConcurrentRequestResponseLock.Release();
			}
		}

		private async Task<TExpectedResponse> SendRequest<TExpectedResponse>(BcpRequest request, bool aquireLock = true)
			where TExpectedResponse : BcpResponse
		{
			try
			{
				if (aquireLock)
				{
					await _maxConcurrentRequestResponseLock.WaitAsync().ConfigureAwait(false);
				}
				
				var requestMessage = request.ConvertToBcpMessageToBcpDevice();
				await _device.SendMessage(requestMessage).ConfigureAwait(false);

				// Because the lock is held across both the send and the read, another request's
				// read cannot take this reply.
				var responseMessage = await WaitForResponse().ConfigureAwait(false);
				return BcpResponseFactory.CreateResponseWithMessage<TExpectedResponse>(responseMessage, request);
			}
			catch (Exception ex)
			{
				Mvx.TaggedError(LogIdentifier, "An exception occurred on sending a request: {0}", ex.Message);
				throw;
			}
			finally
			{
				if (aquireLock)
				{
					_maxConcurrentRequestResponseLock.Release();
				}
			}
		}

		private async Task<BcpResponse> SendRequest(BcpRequest request, bool aquireLock = true)
		{
			try
			{
				if (aquireLock)
				{
					await _maxConcurrentRequestResponseLock.WaitAsync().ConfigureAwait(false);
				}

				var requestMessage = request.ConvertToBcpMessageToBcpDevice();
				await _device.SendMessage(requestMessage).ConfigureAwait(false);

				var responseMessage = await WaitForResponse().ConfigureAwait(false);
				return BcpResponseFactory.CreateResponseWithMessage(responseMessage);
			}
			catch (Exception ex)
			{
				Mvx.TaggedError(LogIdentifier, "An exception occurred on sending a request: {0}", ex.Message);
				throw;
			}
			finally
			{
				if (aquireLock)
				{
					_maxConcurrentRequestResponseLock.Release();
				}
			}
		}

		private async Task<BcpMessage> WaitForResponse()
		{
			try
			{
				// The timeout comes from a BcpConstants value. When the cancellation is observed
				// as OperationCanceledException, it is rethrown as BcpResponseTimeoutException,
				// and an AggregateException is unwrapped to its inner exception.
				var cancellationTokenSource = new CancellationTokenSource(BcpConstants.BcpResponseMessageTimeoutInMilliSecondsTsm_mt);
				return await _device.ReadMessage(cancellationTokenSource.Token).ConfigureAwait(false);
			}
			catch (AggregateException ex)
			{
				throw ex.InnerException;
			}
			catch (OperationCanceledException ex)
			{
				throw new BcpResponseTimeoutException("Request timed out", ex);
			}
		}
	}
}
