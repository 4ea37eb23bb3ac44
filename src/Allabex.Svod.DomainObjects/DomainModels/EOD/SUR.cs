using System;
using System.IO;
using System.Text;
using System.Xml;
using Allabex.Core.Data;
using Allabex.Core.DomainModels.Abstract;

namespace Allabex.Svod.DomainModels.EOD.SUR
{
    public class SurSettings
    {
        public void Initialize(DataSource dataSource) { }
        public string MySQLConnectionString { get { return null; } }
        public string Step1AnswerTemplate { get { return null; } }
        public string Step3AnswerTemplate { get { return null; } }
        public string Step4AnswerTemplate { get { return null; } }
        public string Step6AnswerTemplate { get { return null; } }
    }
    public class RequestInfo
    {
        public string MessageID { get; set; }
        public string NewID { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public string FunctionName { get; set; }
        public string Base64Xml { get; set; }
        public string DecryptedXml { get; set; }
        public PutFTSVEDInformationInputData Step1 { get; set; }
        public string Step1MessageID { get; set; }
        public PutFTSFactInformationInputData Step3 { get; set; }
        public string Step3MessageID { get; set; }
        public PutRPNSanitaryControlInputData Step4 { get; set; }
        public string Step4MessageID { get; set; }
        public PutFTSFinalDecisionInputData Step6 { get; set; }
        public string Step6MessageID { get; set; }
        public string GetXml(SurSettings settings) { return null; }
    }
    public class PutFTSVEDInformationInputData { }
    public class PutFTSFactInformationInputData { }
    public class PutRPNSanitaryControlInputData { }
    public class PutFTSFinalDecisionInputData { }
    public class PutFTSVEDInformationInputObject { public string MessageID { get; set; } public PutFTSVEDInformationInputData TKMVContent { get; set; } }
    public class PutFTSFactInformationInputObject { public string MessageID { get; set; } public PutFTSFactInformationInputData TKMVContent { get; set; } }
    public class PutRPNSanitaryControlInputObject { public string MessageID { get; set; } public PutRPNSanitaryControlInputData TKMVContent { get; set; } }
    public class PutFTSFinalDecisionInputObject { public string MessageID { get; set; } public PutFTSFinalDecisionInputData TKMVContent { get; set; } }
    public class PutFTSVEDInformationOutputDataInner { }
    public class PutFTSFactInformationOutputDataInner { }
    public class PutRPNSanitaryControlOutputDataInner { }
    public class PutFTSFinalDecisionOutputDataInner { }
    public class __Out1 { public string MessageID { get { return null; } } public PutFTSVEDInformationOutputDataInner TKMVContent { get { return null; } } public int ResponseLink { get { return 0; } } }
    public class __Out3 { public string MessageID { get { return null; } } public PutFTSFactInformationOutputDataInner TKMVContent { get { return null; } } public int ResponseLink { get { return 0; } } }
    public class __Out4 { public string MessageID { get { return null; } } public PutRPNSanitaryControlOutputDataInner TKMVContent { get { return null; } } public int ResponseLink { get { return 0; } } }
    public class __Out6 { public string MessageID { get { return null; } } public PutFTSFinalDecisionOutputDataInner TKMVContent { get { return null; } } public int ResponseLink { get { return 0; } } }
    public class SurXmlWriter : XmlTextWriter { public SurXmlWriter(string prefix, TextWriter writer) : base(writer) { } }
    public class SURModel : SimpleModelBase
    {
        public static Encoding Encoding { get { return null; } }
        public XmlDocument ValidateXml(SurSettings settings, RequestInfo info, string xml) { return null; }
        public __Out1 PutFTSVEDInformation(SurSettings settings, CommandArguments args, string xml, string messageId, PutFTSVEDInformationInputObject input) { return null; }
        public __Out3 PutFTSFactInformation(CommandArguments args, string xml, string messageId, PutFTSFactInformationInputObject input) { return null; }
        public __Out4 PutRPNSanitaryControl(CommandArguments args, string xml, PutRPNSanitaryControlInputObject input) { return null; }
        public __Out6 PutFTSFinalDecision(CommandArguments args, string xml, PutFTSFinalDecisionInputObject input) { return null; }
        public void ValidateAndSendAnswer(SurSettings settings, RequestInfo info, string xmlResponse, int responseLink, string responseType, bool flag) { }
    }
}
