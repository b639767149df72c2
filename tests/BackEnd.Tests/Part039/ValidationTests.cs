/*
 * Checks that the collections validation attribute accepts only a sequence holding at least one
 * element, and rejects null, an empty array and a plain integer.
 */
using Priletra.text.common;

namespace BackEnd.Tests.Part039;

public class ValidationTests
{
    [Theory]
    [InlineData(null, false)]
    [InlineData(new int[0], false)]
    [InlineData(new[] { 1 }, true)]
    [InlineData(5, false)]
    public void CollectionsHasElementsAcceptsOnlyNonEmptySequences(object? value, bool valid)
    {
        Assert.Equal(valid, new CollectionsHasElementsValidationAttribute().IsValid(value));
    }
}
