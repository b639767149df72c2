/*
 * Attribute that marks a class, and only a class, with a permission identifier string, readable
 * through Id.
 */
using System;
using Raldero.Infrastructure.Interfaces;

namespace Raldero.Infrastructure.Attributes;

[AttributeUsage(AttributeTargets.Class)]
public class PermissionAttribute : Attribute
{
    public PermissionAttribute(string Id)
    {
        this.Id = Id;
    }

    public string Id { get; }
}
