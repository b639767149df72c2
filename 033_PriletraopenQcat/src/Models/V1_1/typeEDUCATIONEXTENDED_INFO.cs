namespace Priletra.openQcat.Models.V1_1;

using System.Xml.Serialization;

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class typeEDUCATIONEXTENDED_INFO {
    
    private typeEDUCATIONEXTENDED_INFOINSTITUTION iNSTITUTIONField;
    
    private typeEDUCATIONEXTENDED_INFOINSTRUCTION_FORM iNSTRUCTION_FORMField;
    
    private string iNSTRUCTION_FORM_NAMEField;
    
    private typeEDUCATIONEXTENDED_INFOINSTRUCTION_TIME iNSTRUCTION_TIMEField;
    
    private bool iNHOUSE_SEMINARField;
    
    private bool iNHOUSE_SEMINARFieldSpecified;
    
    private bool eXTRA_OCCUPATIONALField;
    
    private bool eXTRA_OCCUPATIONALFieldSpecified;
    
    private bool pRACTICAL_PARTField;
    
    private bool pRACTICAL_PARTFieldSpecified;
    
    private bool tRAINEE_SUITABLEField;
    
    private bool tRAINEE_SUITABLEFieldSpecified;
    
    private bool eMPLOYEE_SUITABLEField;
    
    private bool eMPLOYEE_SUITABLEFieldSpecified;
    
    private typeEDUCATIONEXTENDED_INFOEXECUTION_FORM eXECUTION_FORMField;
    
    private typeEDUCATIONEXTENDED_INFOFUNDING_TYPES_FEDERAL[] fUNDING_TYPES_FEDERALField;
    
    private typeEDUCATIONEXTENDED_INFOFUNDING_TYPES_REGIONAL[] fUNDING_TYPES_REGIONALField;
    
    private string fUNDING_TYPES_REMARKSField;
    
    private bool dIGITAL_ACCESSIBILITYField;
    
    private bool dIGITAL_ACCESSIBILITYFieldSpecified;
    
    private string dIGITAL_ACCESSIBILITY_REMARKSField;
    
    private string[] tEACHING_LANGUAGESField;
    
    private string tEACHING_LANGUAGES_REMARKSField;
    
    private typeEDUCATIONEXTENDED_INFOEDUCATION_TYPE eDUCATION_TYPEField;
    
    private string mEASURE_NUMBERField;
    
    private string lECTURE_PERIODField;
    
    private string aDM_RESTRICTIONField;
    
    private string aDM_RESTRICTION_DESCField;
    
    private typeEDUCATIONEXTENDED_INFOMINOR_COURSE mINOR_COURSEField;
    
    private bool mINOR_COURSEFieldSpecified;
    
    private typeEDUCATIONEXTENDED_INFOMANDATORY_COURSE_COMBINATION mANDATORY_COURSE_COMBINATIONField;
    
    private bool mANDATORY_COURSE_COMBINATIONFieldSpecified;
    
    private string cOMBINATION_DESCRIPTIONField;
    
    private string sEM_RESTRICTIONField;

    public typeEDUCATIONEXTENDED_INFOINSTITUTION INSTITUTION {
        get {
            return this.iNSTITUTIONField;
        }
        set {
            this.iNSTITUTIONField = value;
        }
    }
    
    public typeEDUCATIONEXTENDED_INFOINSTRUCTION_FORM INSTRUCTION_FORM {
        get {
            return this.iNSTRUCTION_FORMField;
        }
        set {
            this.iNSTRUCTION_FORMField = value;
        }
    }
    
    public string INSTRUCTION_FORM_NAME {
        get {
            return this.iNSTRUCTION_FORM_NAMEField;
        }
        set {
            this.iNSTRUCTION_FORM_NAMEField = value;
        }
    }
    
    public typeEDUCATIONEXTENDED_INFOINSTRUCTION_TIME INSTRUCTION_TIME {
        get {
            return this.iNSTRUCTION_TIMEField;
        }
        set {
            this.iNSTRUCTION_TIMEField = value;
        }
    }
    
    public bool INHOUSE_SEMINAR {
        get {
            return this.iNHOUSE_SEMINARField;
        }
        set {
            this.iNHOUSE_SEMINARField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool INHOUSE_SEMINARSpecified {
        get {
            return this.iNHOUSE_SEMINARFieldSpecified;
        }
        set {
            this.iNHOUSE_SEMINARFieldSpecified = value;
        }
    }
    
    public bool EXTRA_OCCUPATIONAL {
        get {
            return this.eXTRA_OCCUPATIONALField;
        }
        set {
            this.eXTRA_OCCUPATIONALField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EXTRA_OCCUPATIONALSpecified {
        get {
            return this.eXTRA_OCCUPATIONALFieldSpecified;
        }
        set {
            this.eXTRA_OCCUPATIONALFieldSpecified = value;
        }
    }
    
    public bool PRACTICAL_PART {
        get {
            return this.pRACTICAL_PARTField;
        }
        set {
            this.pRACTICAL_PARTField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PRACTICAL_PARTSpecified {
        get {
            return this.pRACTICAL_PARTFieldSpecified;
        }
        set {
            this.pRACTICAL_PARTFieldSpecified = value;
        }
    }
    
    public bool TRAINEE_SUITABLE {
        get {
            return this.tRAINEE_SUITABLEField;
        }
        set {
            this.tRAINEE_SUITABLEField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TRAINEE_SUITABLESpecified {
        get {
            return this.tRAINEE_SUITABLEFieldSpecified;
        }
        set {
            this.tRAINEE_SUITABLEFieldSpecified = value;
        }
    }
    
    public bool EMPLOYEE_SUITABLE {
        get {
            return this.eMPLOYEE_SUITABLEField;
        }
        set {
            this.eMPLOYEE_SUITABLEField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EMPLOYEE_SUITABLESpecified {
        get {
            return this.eMPLOYEE_SUITABLEFieldSpecified;
        }
        set {
            this.eMPLOYEE_SUITABLEFieldSpecified = value;
        }
    }
    
    public typeEDUCATIONEXTENDED_INFOEXECUTION_FORM EXECUTION_FORM {
        get {
            return this.eXECUTION_FORMField;
        }
        set {
            this.eXECUTION_FORMField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("FUNDING_TYPES_FEDERAL")]
    public typeEDUCATIONEXTENDED_INFOFUNDING_TYPES_FEDERAL[] FUNDING_TYPES_FEDERAL {
        get {
            return this.fUNDING_TYPES_FEDERALField;
        }
        set {
            this.fUNDING_TYPES_FEDERALField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("FUNDING_TYPES_REGIONAL")]
    public typeEDUCATIONEXTENDED_INFOFUNDING_TYPES_REGIONAL[] FUNDING_TYPES_REGIONAL {
        get {
            return this.fUNDING_TYPES_REGIONALField;
        }
        set {
            this.fUNDING_TYPES_REGIONALField = value;
        }
    }
    
    public string FUNDING_TYPES_REMARKS {
        get {
            return this.fUNDING_TYPES_REMARKSField;
        }
        set {
            this.fUNDING_TYPES_REMARKSField = value;
        }
    }
    
    public bool DIGITAL_ACCESSIBILITY {
        get {
            return this.dIGITAL_ACCESSIBILITYField;
        }
        set {
            this.dIGITAL_ACCESSIBILITYField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DIGITAL_ACCESSIBILITYSpecified {
        get {
            return this.dIGITAL_ACCESSIBILITYFieldSpecified;
        }
        set {
            this.dIGITAL_ACCESSIBILITYFieldSpecified = value;
        }
    }
    
    public string DIGITAL_ACCESSIBILITY_REMARKS {
        get {
            return this.dIGITAL_ACCESSIBILITY_REMARKSField;
        }
        set {
            this.dIGITAL_ACCESSIBILITY_REMARKSField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("TEACHING_LANGUAGES")]
    public string[] TEACHING_LANGUAGES {
        get {
            return this.tEACHING_LANGUAGESField;
        }
        set {
            this.tEACHING_LANGUAGESField = value;
        }
    }
    
    public string TEACHING_LANGUAGES_REMARKS {
        get {
            return this.tEACHING_LANGUAGES_REMARKSField;
        }
        set {
            this.tEACHING_LANGUAGES_REMARKSField = value;
        }
    }
    
    public typeEDUCATIONEXTENDED_INFOEDUCATION_TYPE EDUCATION_TYPE {
        get {
            return this.eDUCATION_TYPEField;
        }
        set {
            this.eDUCATION_TYPEField = value;
        }
    }
    
    public string MEASURE_NUMBER {
        get {
            return this.mEASURE_NUMBERField;
        }
        set {
            this.mEASURE_NUMBERField = value;
        }
    }
    
    public string LECTURE_PERIOD {
        get {
            return this.lECTURE_PERIODField;
        }
        set {
            this.lECTURE_PERIODField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string ADM_RESTRICTION {
        get {
            return this.aDM_RESTRICTIONField;
        }
        set {
            this.aDM_RESTRICTIONField = value;
        }
    }
    
    public string ADM_RESTRICTION_DESC {
        get {
            return this.aDM_RESTRICTION_DESCField;
        }
        set {
            this.aDM_RESTRICTION_DESCField = value;
        }
    }
    
    public typeEDUCATIONEXTENDED_INFOMINOR_COURSE MINOR_COURSE {
        get {
            return this.mINOR_COURSEField;
        }
        set {
            this.mINOR_COURSEField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MINOR_COURSESpecified {
        get {
            return this.mINOR_COURSEFieldSpecified;
        }
        set {
            this.mINOR_COURSEFieldSpecified = value;
        }
    }
    
    public typeEDUCATIONEXTENDED_INFOMANDATORY_COURSE_COMBINATION MANDATORY_COURSE_COMBINATION {
        get {
            return this.mANDATORY_COURSE_COMBINATIONField;
        }
        set {
            this.mANDATORY_COURSE_COMBINATIONField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MANDATORY_COURSE_COMBINATIONSpecified {
        get {
            return this.mANDATORY_COURSE_COMBINATIONFieldSpecified;
        }
        set {
            this.mANDATORY_COURSE_COMBINATIONFieldSpecified = value;
        }
    }
    
    public string COMBINATION_DESCRIPTION {
        get {
            return this.cOMBINATION_DESCRIPTIONField;
        }
        set {
            this.cOMBINATION_DESCRIPTIONField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string SEM_RESTRICTION {
        get {
            return this.sEM_RESTRICTIONField;
        }
        set {
            this.sEM_RESTRICTIONField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class typePARTNER_UNIVERSITY {
    
    private string iNSTITUTION_NAMEField;
    
    private string cOUNTRYField;
    
    private string dEGREE_TITLEField;

    public string INSTITUTION_NAME {
        get {
            return this.iNSTITUTION_NAMEField;
        }
        set {
            this.iNSTITUTION_NAMEField = value;
        }
    }
    
    public string COUNTRY {
        get {
            return this.cOUNTRYField;
        }
        set {
            this.cOUNTRYField = value;
        }
    }
    
    public string DEGREE_TITLE {
        get {
            return this.dEGREE_TITLEField;
        }
        set {
            this.dEGREE_TITLEField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class typeSPECIALIZATION {
    
    private string cORE_AREAField;

    public string CORE_AREA {
        get {
            return this.cORE_AREAField;
        }
        set {
            this.cORE_AREAField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class typeWO_SSC {
    
    private string cONDITIONS_WO_SSCField;
    
    private string cONDITIONS_WO_SSC_DESCField;

    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string CONDITIONS_WO_SSC {
        get {
            return this.cONDITIONS_WO_SSCField;
        }
        set {
            this.cONDITIONS_WO_SSCField = value;
        }
    }
    
    public string CONDITIONS_WO_SSC_DESC {
        get {
            return this.cONDITIONS_WO_SSC_DESCField;
        }
        set {
            this.cONDITIONS_WO_SSC_DESCField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class typeEDU_RESTRICTIONS {
    
    private bool sSC_REQUIREDField;
    
    private typeWO_SSC[] wO_SSCField;
    
    private string sSC_DESCField;

    public typeEDU_RESTRICTIONS() {
        this.sSC_REQUIREDField = false;
    }
    
    public bool SSC_REQUIRED {
        get {
            return this.sSC_REQUIREDField;
        }
        set {
            this.sSC_REQUIREDField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("WO_SSC")]
    public typeWO_SSC[] WO_SSC {
        get {
            return this.wO_SSCField;
        }
        set {
            this.wO_SSCField = value;
        }
    }
    
    public string SSC_DESC {
        get {
            return this.sSC_DESCField;
        }
        set {
            this.sSC_DESCField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class typeACCREDITATION {
    
    private string tYPEField;
    
    private System.DateTime fROMField;
    
    private bool fROMFieldSpecified;
    
    private System.DateTime toField;
    
    private bool toFieldSpecified;
    
    private string cONDITIONSField;
    
    private string uRLField;

    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string TYPE {
        get {
            return this.tYPEField;
        }
        set {
            this.tYPEField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime FROM {
        get {
            return this.fROMField;
        }
        set {
            this.fROMField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool FROMSpecified {
        get {
            return this.fROMFieldSpecified;
        }
        set {
            this.fROMFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime TO {
        get {
            return this.toField;
        }
        set {
            this.toField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TOSpecified {
        get {
            return this.toFieldSpecified;
        }
        set {
            this.toFieldSpecified = value;
        }
    }
    
    public string CONDITIONS {
        get {
            return this.cONDITIONSField;
        }
        set {
            this.cONDITIONSField = value;
        }
    }
    
    public string URL {
        get {
            return this.uRLField;
        }
        set {
            this.uRLField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class typeDEGREE_INFO {
    
    private string dEGREE_TYPEField;
    
    private string uNIV_DEGREEField;
    
    private bool tEACHING_QUALIFICATIONField;
    
    private bool tEACHING_QUALIFICATIONFieldSpecified;
    
    private string tEACHING_DEGREEField;
    
    private bool dOUBLE_DEGREEField;
    
    private bool dOUBLE_DEGREEFieldSpecified;
    
    private string iNTERNAL_DEGREEField;

    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string DEGREE_TYPE {
        get {
            return this.dEGREE_TYPEField;
        }
        set {
            this.dEGREE_TYPEField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string UNIV_DEGREE {
        get {
            return this.uNIV_DEGREEField;
        }
        set {
            this.uNIV_DEGREEField = value;
        }
    }
    
    public bool TEACHING_QUALIFICATION {
        get {
            return this.tEACHING_QUALIFICATIONField;
        }
        set {
            this.tEACHING_QUALIFICATIONField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TEACHING_QUALIFICATIONSpecified {
        get {
            return this.tEACHING_QUALIFICATIONFieldSpecified;
        }
        set {
            this.tEACHING_QUALIFICATIONFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string TEACHING_DEGREE {
        get {
            return this.tEACHING_DEGREEField;
        }
        set {
            this.tEACHING_DEGREEField = value;
        }
    }
    
    public bool DOUBLE_DEGREE {
        get {
            return this.dOUBLE_DEGREEField;
        }
        set {
            this.dOUBLE_DEGREEField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DOUBLE_DEGREESpecified {
        get {
            return this.dOUBLE_DEGREEFieldSpecified;
        }
        set {
            this.dOUBLE_DEGREEFieldSpecified = value;
        }
    }
    
    public string INTERNAL_DEGREE {
        get {
            return this.iNTERNAL_DEGREEField;
        }
        set {
            this.iNTERNAL_DEGREEField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class typeSTUDY_COURSE {
    
    private typeDEGREE_INFO dEGREE_INFOField;
    
    private string[] sTUDY_TYPEField;
    
    private string sTUDY_TYPE_ADD_INFOField;
    
    private string rEGULAR_STUDY_PERIODField;
    
    private typeSTUDY_COURSEREGULAR_STUDY_PERIOD_TYPE rEGULAR_STUDY_PERIOD_TYPEField;
    
    private bool rEGULAR_STUDY_PERIOD_TYPEFieldSpecified;
    
    private typeACCREDITATION aCCREDITATIONField;
    
    private typeEDU_RESTRICTIONS eDU_RESTRICTIONSField;
    
    private typeSPECIALIZATION sPECIALIZATIONField;
    
    private typePARTNER_UNIVERSITY[] pARTNER_UNIVERSITYField;

    public typeDEGREE_INFO DEGREE_INFO {
        get {
            return this.dEGREE_INFOField;
        }
        set {
            this.dEGREE_INFOField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("STUDY_TYPE", DataType="integer")]
    public string[] STUDY_TYPE {
        get {
            return this.sTUDY_TYPEField;
        }
        set {
            this.sTUDY_TYPEField = value;
        }
    }
    
    public string STUDY_TYPE_ADD_INFO {
        get {
            return this.sTUDY_TYPE_ADD_INFOField;
        }
        set {
            this.sTUDY_TYPE_ADD_INFOField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string REGULAR_STUDY_PERIOD {
        get {
            return this.rEGULAR_STUDY_PERIODField;
        }
        set {
            this.rEGULAR_STUDY_PERIODField = value;
        }
    }
    
    public typeSTUDY_COURSEREGULAR_STUDY_PERIOD_TYPE REGULAR_STUDY_PERIOD_TYPE {
        get {
            return this.rEGULAR_STUDY_PERIOD_TYPEField;
        }
        set {
            this.rEGULAR_STUDY_PERIOD_TYPEField = value;
        }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool REGULAR_STUDY_PERIOD_TYPESpecified {
        get {
            return this.rEGULAR_STUDY_PERIOD_TYPEFieldSpecified;
        }
        set {
            this.rEGULAR_STUDY_PERIOD_TYPEFieldSpecified = value;
        }
    }
    
    public typeACCREDITATION ACCREDITATION {
        get {
            return this.aCCREDITATIONField;
        }
        set {
            this.aCCREDITATIONField = value;
        }
    }
    
    public typeEDU_RESTRICTIONS EDU_RESTRICTIONS {
        get {
            return this.eDU_RESTRICTIONSField;
        }
        set {
            this.eDU_RESTRICTIONSField = value;
        }
    }
    
    public typeSPECIALIZATION SPECIALIZATION {
        get {
            return this.sPECIALIZATIONField;
        }
        set {
            this.sPECIALIZATIONField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("PARTNER_UNIVERSITY")]
    public typePARTNER_UNIVERSITY[] PARTNER_UNIVERSITY {
        get {
            return this.pARTNER_UNIVERSITYField;
        }
        set {
            this.pARTNER_UNIVERSITYField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class typeTARGET_GROUP_INDUSTRY {
    
    private string iNDUSTRY_GROUP_IDField;
    
    private string iNDUSTRY_GROUP_NAMEField;
    
    private typeTARGET_GROUP_INDUSTRYType typeField;
    
    private string versionField;

    public string INDUSTRY_GROUP_ID {
        get {
            return this.iNDUSTRY_GROUP_IDField;
        }
        set {
            this.iNDUSTRY_GROUP_IDField = value;
        }
    }
    
    public string INDUSTRY_GROUP_NAME {
        get {
            return this.iNDUSTRY_GROUP_NAMEField;
        }
        set {
            this.iNDUSTRY_GROUP_NAMEField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public typeTARGET_GROUP_INDUSTRYType type {
        get {
            return this.typeField;
        }
        set {
            this.typeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class typeTARGET_GROUP {
    
    private string tARGET_GROUP_TEXTField;
    
    private string[] tARGET_GROUP_HIERARCHYField;
    
    private typeTARGET_GROUP_INDUSTRY[] tARGET_GROUP_INDUSTRYField;
    
    private string tARGET_GROUP_DEPARTMENTField;

    public string TARGET_GROUP_TEXT {
        get {
            return this.tARGET_GROUP_TEXTField;
        }
        set {
            this.tARGET_GROUP_TEXTField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("TARGET_GROUP_HIERARCHY")]
    public string[] TARGET_GROUP_HIERARCHY {
        get {
            return this.tARGET_GROUP_HIERARCHYField;
        }
        set {
            this.tARGET_GROUP_HIERARCHYField = value;
        }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("TARGET_GROUP_INDUSTRY")]
    public typeTARGET_GROUP_INDUSTRY[] TARGET_GROUP_INDUSTRY {
        get {
            return this.tARGET_GROUP_INDUSTRYField;
        }
        set {
            this.tARGET_GROUP_INDUSTRYField = value;
        }
    }
    
    public string TARGET_GROUP_DEPARTMENT {
        get {
            return this.tARGET_GROUP_DEPARTMENTField;
        }
        set {
            this.tARGET_GROUP_DEPARTMENTField = value;
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public partial class typeSERVICE_STATUS {
    
    private typeSERVICE_STATUSType typeField;
    
    private string valueField;

    [System.Xml.Serialization.XmlAttributeAttribute()]
    public typeSERVICE_STATUSType type {
        get {
            return this.typeField;
        }
        set {
            this.typeField = value;
        }
    }
    
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}
