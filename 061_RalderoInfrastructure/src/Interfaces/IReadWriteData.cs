/*
 * Copies values between the implementing object and an item of T, in both directions.
 */
namespace Raldero.Infrastructure.Interfaces;

public interface IReadWriteData<T>
{
    void ReadValues(T Item);

    void WriteCurrentValues(T Item);
}
