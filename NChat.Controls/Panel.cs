/*
 * A WebForms panel that renders a ViewState-backed string ahead of its child controls.
 */
using System;
using System.Web.UI;

namespace NChat.Controls
{   public class Panel : System.Web.UI.WebControls.Panel
    {    private string text;
        
        /// <summary>
        /// Stored in ViewState so it survives postbacks; null until set.
        /// </summary>
        public string Text
        {   get 
            { if (this.ViewState["Text"] != null) text = this.ViewState["Text"].ToString();
              // When ViewState holds no entry, the field's last cached value is returned instead.
              return text;
            }
            set
            {   this.ViewState.Add("Text", value);          
            }
        }
      
        protected override void OnInit(EventArgs e)
        {  base.OnInit (e);
      
        }
    
        protected override void RenderContents(HtmlTextWriter writer)
        {   writer.Write(Text);
            // Text is written first, so it appears before any child controls' markup.
            base.RenderContents (writer);
        }
     
    }
}
