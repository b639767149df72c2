using Grpc.Core;
using Grpc.Core.Interceptors;
using System;
using System.Threading.Tasks;

namespace Raldero.Service.Rpc
{
    /// <summary>
    /// Adds one fixed bearer token header to every client call kind; a new token needs a new
    /// interceptor.
    /// </summary>
    class AuthorizationInterceptor : Interceptor
    {
        /// <summary>
        /// Built once in the constructor and shared by every call made through this interceptor.
        /// </summary>
        private readonly Metadata DefaultHeaders;

        /// <summary>
        /// The token is concatenated as given, so null or empty yields the header value "Bearer "
        /// with nothing after it.
        /// </summary>
        internal AuthorizationInterceptor(string BearerToken)
        {
            DefaultHeaders = new Metadata
            {
                { "Authorization", "Bearer " + BearerToken },
            };
        }

        public override AsyncUnaryCall<TResponse> AsyncUnaryCall<TRequest, TResponse>(TRequest request, ClientInterceptorContext<TRequest, TResponse> context, AsyncUnaryCallContinuation<TRequest, TResponse> continuation)
        {
            // The context is rebuilt because the options on the incoming one cannot be changed in
            // place.
            var _context = new ClientInterceptorContext<TRequest, TResponse>(
                context.Method,
                context.Host,
                context.Options.WithHeaders(this.DefaultHeaders)
                );

            return base.AsyncUnaryCall(request, _context, continuation);
        }

        /// <summary>
        /// Server-side pass-through that adds no headers.
        /// </summary>
        public async override Task<TResponse> UnaryServerHandler<TRequest, TResponse>(TRequest request, ServerCallContext context, UnaryServerMethod<TRequest, TResponse> continuation)
        {
            return await base.UnaryServerHandler(request, context, continuation);
        }

        public override AsyncClientStreamingCall<TRequest, TResponse> AsyncClientStreamingCall<TRequest, TResponse>(ClientInterceptorContext<TRequest, TResponse> context, AsyncClientStreamingCallContinuation<TRequest, TResponse> continuation)
        {
            // Same header swap as the unary path, for calls where the client streams requests.
            var _context = new ClientInterceptorContext<TRequest, TResponse>(
                context.Method,
                context.Host,
                context.Options.WithHeaders(this.DefaultHeaders)
                );

            return base.AsyncClientStreamingCall(_context, continuation);
        }

        public override AsyncServerStreamingCall<TResponse> AsyncServerStreamingCall<TRequest, TResponse>(TRequest request, ClientInterceptorContext<TRequest, TResponse> context, AsyncServerStreamingCallContinuation<TRequest, TResponse> continuation)
        {
            // Same header swap for calls where the server streams responses.
            var _context = new ClientInterceptorContext<TRequest, TResponse>(
                context.Method,
                context.Host,
                context.Options.WithHeaders(this.DefaultHeaders)
                );

            return base.AsyncServerStreamingCall(request, _context, continuation);
        }

        public override AsyncDuplexStreamingCall<TRequest, TResponse> AsyncDuplexStreamingCall<TRequest, TResponse>(ClientInterceptorContext<TRequest, TResponse> context, AsyncDuplexStreamingCallContinuation<TRequest, TResponse> continuation)
        {
            // Same header swap for calls that stream in both directions.
            var _context = new ClientInterceptorContext<TRequest, TResponse>(
                context.Method,
                context.Host,
                context.Options.WithHeaders(this.DefaultHeaders)
                );

            return base.AsyncDuplexStreamingCall(_context, continuation);
        }
    }
}
