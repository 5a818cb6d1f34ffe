/*
 * Sends the visitor on to the address in the PURL query value, but only when a droff value is also
 * present and that address stays on the current site over http or https, setting a session flag
 * first. Without PURL it writes a refusal message instead.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class ajax_RedirectorPage : System.Web.UI.Page
{
    protected System.Web.UI.HtmlControls.HtmlForm frmRedirectorPage;
 
    #region "Profile and Application Properties"
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    protected System.Web.HttpApplication ApplicationInstance
    {
        get { return this.Context.ApplicationInstance; }
    }
    #endregion
 
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["PURL"] != null)
        {
            // When PURL is given but either check fails, nothing is written and the page renders
            // normally.
            if (Request.QueryString["droff"]  != null && IsLocalUrl(Request.QueryString["PURL"]))
            {                
                // Set before redirecting so the target page can read it.
                Session["RefPage"] = 1;
                Response.Redirect(Request.QueryString["PURL"]);
                return;
            }
        }
        else
            Response.Write("Sorry, you can't go to this page direct");
    }

    private bool IsLocalUrl(string url)
    {
        Uri target;
        if (string.IsNullOrEmpty(url) || !Uri.TryCreate(Request.Url, url, out target))
            return false;
        // Authority holds the host plus any non-default port, so the same host on another port
        // fails this check.
        return (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps)
            && string.Equals(target.Authority, Request.Url.Authority, StringComparison.OrdinalIgnoreCase);
    }

}
