namespace kalkulator_macierzy
{
    public partial class _Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox gpmatrix;
        protected global::System.Web.UI.WebControls.Button gpcreatematrix;
        protected global::System.Web.UI.WebControls.RangeValidator gpvsize;
        protected global::System.Web.UI.WebControls.Panel gppanel1;
        protected global::System.Web.UI.WebControls.RadioButtonList gpwybor;
        protected global::System.Web.UI.WebControls.TextBox amin;
        protected global::System.Web.UI.WebControls.TextBox amax;
        protected global::System.Web.UI.WebControls.Button gpgena;
        protected global::System.Web.UI.WebControls.Label err_maca;
        protected global::System.Web.UI.WebControls.RangeValidator gpvamin;
        protected global::System.Web.UI.WebControls.RangeValidator gpvamax;
        protected global::System.Web.UI.WebControls.TextBox bmin;
        protected global::System.Web.UI.WebControls.TextBox bmax;
        protected global::System.Web.UI.WebControls.Button gpgenb;
        protected global::System.Web.UI.WebControls.Label err_macb;
        protected global::System.Web.UI.WebControls.RangeValidator gpvbmin;
        protected global::System.Web.UI.WebControls.RangeValidator gpvbmax;
        protected global::System.Web.UI.WebControls.PlaceHolder gpph1;
        protected global::System.Web.UI.WebControls.Label op;
        protected global::System.Web.UI.WebControls.PlaceHolder gpph2;
        protected global::System.Web.UI.WebControls.Label gprowna;
        protected global::System.Web.UI.WebControls.PlaceHolder gpph3;
        protected global::System.Web.UI.WebControls.Button gpzamknij;
    }
}
