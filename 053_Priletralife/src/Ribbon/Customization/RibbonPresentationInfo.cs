/*
 * Plain settings object describing the current person type, order types with their flags, and
 * group id for ribbon presentation.
 */
using Raldero.Types.Enums;

namespace Priletra.life.Ribbon.Customization;

public class RibbonPresentationInfo
{

    public PersonenFilterMode ActualPersonType { get; set; }

    public int ActualTnOrderType {  get; set; }

    public bool ActualTnOrderUseKursnet { get; set; }

    public bool ActualTnOrderUseInGe { get; set; }

    public bool ActualTnOrderUseLBR { get; set; }

    public bool ActualTnOrderUseEmaw { get; set; }

    public int ActualOrderType { get; set; }

    public bool ActualOrderUseKursnet { get; set; }

    public bool ActualOrderUseInGe { get; set; }

    public bool ActualOrderUseLBR { get; set; }

    public bool ActualOrderUseEmaw { get; set; }

    public int ActualGroupId {  get; set; }
}
