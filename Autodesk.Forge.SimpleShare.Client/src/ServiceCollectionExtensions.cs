using Autodesk.Http;
using Autodesk.Http.Fluent;
using Autodesk.Http.Fluent.Implementation;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.IO.Abstractions;
using System.Net.Http;

namespace Autodesk.Forge.SimpleShare.Client
{
    /// <summary> Registers the share client: a REST client on the options' host that sends the provider's token. </summary>
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddForgeSimpleShare(this IServiceCollection services, RestClientOptions options, Func<string> tokenProvider)
        {
            services.AddTransient<IForgeSimpleShareClient>(provider => new ForgeSimpleShareClient(
                new FluentRestClient(options, tokenProvider), new FileSystem(), new HttpClient { Timeout = options.Timeout }));
            return services;
        }
    }
}
