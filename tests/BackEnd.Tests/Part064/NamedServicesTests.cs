/*
 * Registers NamedServices as a singleton in a Prism container. It checks that GetService hands
 * back one instance per type and name, that removing a name is accepted even when the name is
 * unknown, and that a removed name later gets a fresh instance.
 */
using BelveNor.Services;
using Prism.Ioc;

namespace BackEnd.Tests.Part064;

public class NamedServicesTests
{
    public class Login
    {
    }

    [Fact]
    public void NamedServicesKeepOneInstancePerNameUntilRemoved()
    {
        // as App.RegisterTypes does it
        IContainerExtension container = new ContainerExtension();
        container.RegisterSingleton<INamedServices, NamedServices>();
        var services = container.Resolve<INamedServices>();

        var single = services.GetService<Login>("SingleLogin");
        Assert.Same(single, services.GetService<Login>("SingleLogin"));
        Assert.NotSame(single, services.GetService<Login>("Other"));

        services.RemoveService<Login>("SingleLogin");
        services.RemoveService<Login>("Unknown");
        Assert.NotSame(single, services.GetService<Login>("SingleLogin"));
        Assert.Same(services, container.Resolve<INamedServices>());
    }
}
