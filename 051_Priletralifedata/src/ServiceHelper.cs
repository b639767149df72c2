/*
 * Shared, settable service provider slot, null until code assigns it.
 */
using Microsoft.Extensions.DependencyInjection;
using System;

namespace Priletra.life.data;

public static class ServiceHelper
{
    public static IServiceProvider? Provider;
}
