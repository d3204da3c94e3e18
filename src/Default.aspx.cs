/*
 * Implements a matrix calculator page with two operand grids of text boxes and a read-only result
 * grid, all of the same size. The size is kept in session state. Page_Init rebuilds the three
 * grids on every request. On postbacks, Page_Load parses both operand grids, marks bad cells, and
 * writes the sum, difference or product into the result grid. Button handlers store a new size or
 * fill an operand grid with random numbers, then call Page_Load again so the result matches.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
namespace kalkulator_macierzy
{
    public partial class _Default : System.Web.UI.Page
    {
        /// <summary>
        /// Adds gprozmiar×gprozmiar text boxes to the placeholder, one row per line, each starting
        /// at "0". gpk is the grid number: 1 and 2 are the operands and 3 is the result.
        /// </summary>
        public void GpTworzenieMacierzy(PlaceHolder gpph, int gprozmiar, int gpk)
        {
            for (int i = 0; i < gprozmiar; i++)
            {
                for (int j = 0; j < gprozmiar; j++)
                {
                    TextBox gptb = new TextBox();
                    gpph.Controls.Add(gptb);
                    // Grid 3 only shows computed values, so its boxes are disabled.
                    if(gpk==3)
                    {
                        gptb.Enabled = false;
                    }
                    // The ID is the grid, row and column digits joined, e.g. gpk=2, i=1, j=0 gives
                    // "210". For indices 0–9 this equals gpk*100+i*10+j, which is how
                    // GpGenerowanieMacierzy and Page_Load rebuild the IDs they look for.
                    gptb.ID = Convert.ToString(gpk) + Convert.ToString(i)+Convert.ToString(j);
                    gptb.Text = "0";
                    // Any edit posts back at once, so Page_Load recomputes the result without a
                    // separate button.
                    gptb.AutoPostBack = true;
                    gptb.Width = Unit.Pixel(30);
                }
                // The break controls have no ID, so the ID lookups elsewhere skip them.
                gpph.Controls.Add(new LiteralControl("<br />"));
            }

        }
        /// <summary>
        /// Fills the text boxes found in gpph with random integers from gpmin to gpmax inclusive;
        /// Random.Next excludes its upper bound, hence gpmax+1.
        /// </summary>
        protected void GpGenerowanieMacierzy(PlaceHolder gpph,int gprozmiar,int gpmin,int gpmax)
        {
            Random gpr = new Random();
            int j = 0;
            // Holds the IDs of grids 1 and 2, so the method works on whichever operand placeholder
            // it is given.
            int[] tabid = new int [gprozmiar*gprozmiar*2];
            for (int ind1 = 1; ind1 < 3; ind1++)
            {
               for (int ind2=0;ind2<gprozmiar;ind2++)
              {
                  for(int ind3=0;ind3<gprozmiar;ind3++)
                  {
                      tabid[j] = ind1*100+ind2*10+ind3;
                      j++;
                  }
              }
            }
            foreach (Control gpc in gpph.Controls)
            {
                for (int i = 0; i < gprozmiar*gprozmiar*2; i++)
                {
                    // Each control is compared with every candidate ID. This is quadratic in the
                    // cell count but needs no knowledge of where cells sit in the control
                    // collection.
                    if (gpc.ID == Convert.ToString(tabid[i]))
                    { 
                        ((TextBox)(gpc)).ForeColor = Color.Black;
                        ((TextBox)(gpc)).Text = Convert.ToString(gpr.Next(gpmin,gpmax+1));
                    }
                }
            }
        }
        /// <summary>
        /// Dynamic controls must be recreated on every request, before view state and posted values
        /// are loaded, or typed values would be lost.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            // On the first visit the size defaults to 3 and the operation panel starts hidden.
            if (Session["data"] == null)
            {
                gppanel1.Visible = false;
                Session["data"] = 3;
            }
            GpTworzenieMacierzy(gpph1, (int)Session["data"], 1);
            GpTworzenieMacierzy(gpph2, (int)Session["data"], 2);
            GpTworzenieMacierzy(gpph3, (int)Session["data"], 3);
            // Closes the browser window on the client; returning false stops the button from
            // posting back.
            gpzamknij.Attributes.Add("OnClick", "window.close();return false;");
        }
        /// <summary>
        /// Runs only on postbacks. It reads grids 1 and 2 into arrays and writes the result into
        /// grid 3.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPostBack)
            {
                int gpm = (int)Session["data"];
                int err=0;
                int t;
                int j = 0;
                // Holds the IDs for all three grids, in blocks of gpm² entries: grid 1, then grid
                // 2, then grid 3.
                int[] tabid = new int[gpm*gpm*3];
                int[,] tab1wartosci= new int[gpm,gpm];
                int[,] tab2wartosci= new int[gpm,gpm];
                int[,] tabwynik = new int[gpm,gpm];
                for (int ind1 = 1; ind1 < 4; ind1++)
                {
                   for (int ind2=0;ind2<gpm;ind2++)
                  {
                      for(int ind3=0;ind3<gpm;ind3++)
                      {
                          tabid[j] = ind1*100+ind2*10+ind3;
                          j++;
                      }
                  }
                }
                foreach (Control gpc in gpph1.Controls)
                {
                    for (int i = 0; i < gpm*gpm; i++)
                    {
                        if (gpc.ID == Convert.ToString(tabid[i]))
                        {  
                            // A cell that is not an integer turns red and is counted. Its array
                            // entry stays 0, so the result still computes with a zero there.
                            if(int.TryParse(((TextBox)(gpc)).Text,out t)==false)
                            {
                                ((TextBox)(gpc)).ForeColor = Color.Red;
                                err++;
                            }
                            else
                            {
                                // Turns the flat index into row and column, e.g. gpm=3, i=5 (ID
                                // "112") gives row (5-2)/3=1, column 5%3=2.
                                tab1wartosci[((i-i%gpm)/gpm),i%gpm]=Convert.ToInt32(((TextBox)(gpc)).Text);
                                ((TextBox)(gpc)).ForeColor=Color.Black;
                            }
                        }
                    }
                }
                foreach (Control gpc in gpph2.Controls)
                {
                    for (int i = gpm*gpm; i < gpm*gpm*2; i++)
                    {
                        if (gpc.ID == Convert.ToString(tabid[i]))
                        {  
                            // Unlike grid 1, a bad cell in grid 2 is also reset to "0" on screen.
                            if(int.TryParse(((TextBox)(gpc)).Text,out t)==false)
                            {
                                ((TextBox)(gpc)).ForeColor = Color.Red;
                                ((TextBox)(gpc)).Text = "0";
                                err++;
                            }
                            else
                            {
                                ((TextBox)(gpc)).ForeColor=Color.Black;
                                // Same mapping as for grid 1 after subtracting the gpm² offset of
                                // the second block, e.g. gpm=3, i=14 → local 5 → row 1, column 2.
                                tab2wartosci[((i-(gpm*gpm)-(i-(gpm*gpm))%gpm)/gpm),(i-(gpm*gpm))%gpm]=Convert.ToInt32(((TextBox)(gpc)).Text);
                            }
                        }
                    }
                }
                // Value 1 adds, 2 subtracts, and any other value multiplies. The op label shows
                // the chosen operator between the grids.
                switch (Convert.ToInt32(gpwybor.SelectedItem.Value))
                {
                    case 1:
                        op.Text = "+";
                        foreach (Control gpc in gpph3.Controls)
                        {
                            for (int i = gpm * gpm * 2; i < gpm * gpm * 3; i++)
                            {
                                if (gpc.ID == Convert.ToString(tabid[i]))
                                {
                                    // ik is the column and jk is the row within the third ID
                                    // block, which starts at 2·gpm².
                                    int ik = (i -( gpm * gpm * 2))%gpm;
                                    int jk = ((i - (gpm * gpm * 2)) - (i - (gpm * gpm * 2))%gpm)/gpm;
                                    int liczba = tab1wartosci[jk, ik] + tab2wartosci[jk, ik];
                                    ((TextBox)(gpc)).Text = Convert.ToString(liczba);                               
                                }
                            }
                        }
                        break;
                    case 2:
                        op.Text = "-";
                        foreach (Control gpc in gpph3.Controls)
                        {
                            for (int i = gpm * gpm * 2; i < gpm * gpm * 3; i++)
                            {
                                if (gpc.ID == Convert.ToString(tabid[i]))
                                {
                                    int ik = (i -( gpm * gpm * 2))%gpm;
                                    int jk = ((i - (gpm * gpm * 2)) - (i - (gpm * gpm * 2))%gpm)/gpm;
                                    int liczba = tab1wartosci[jk, ik] - tab2wartosci[jk, ik];
                                    ((TextBox)(gpc)).Text = Convert.ToString(liczba);                               
                                }
                            }
                        }
                        break;
                    default:
                        op.Text = "*";
                        // Standard product: each result cell is the dot product of row i of the
                        // first matrix and column j1 of the second. For example, row [1,2] times
                        // column [3,4] gives 11.
                        for(int i=0;i<gpm;i++)
                        {
                            for(int j1=0;j1<gpm;j1++)
                            {
                                for(int k=0;k<gpm;k++)
                                {
                                    tabwynik[i,j1]+=tab1wartosci[i,k]*tab2wartosci[k,j1];
                                }
                            }
                        }
                         foreach (Control gpc in gpph3.Controls)
                        {
                            for (int i = gpm * gpm * 2; i < gpm * gpm * 3; i++)
                            {
                                if (gpc.ID == Convert.ToString(tabid[i]))
                                {
                                    int ik = (i -( gpm * gpm * 2))%gpm;
                                    int jk = ((i - (gpm * gpm * 2)) - (i - (gpm * gpm * 2))%gpm)/gpm;
                                    ((TextBox)(gpc)).Text = Convert.ToString(tabwynik[jk, ik]);                               
                                }
                            }
                        }
                        break;

                }
                // While any cell is invalid, the operation list is disabled so the operation
                // cannot be changed until the inputs parse.
                if(err>0)
                {
                    gpwybor.Enabled = false;
                }
                else
                {
                    gpwybor.Enabled = true;
                }
                
             }
        }

        protected void gpcreatematrix_Click(object sender, EventArgs e)
        {
            // The validator is run explicitly so an out-of-range size is never stored in the
            // session. It passes an empty box, so that is marked invalid here as well.
            gpvsize.Validate();
            if (!gpvsize.IsValid || String.IsNullOrWhiteSpace(gpmatrix.Text))
            {
                gpvsize.IsValid = false;
                return;
            }
            int gpsm = Convert.ToInt32(gpmatrix.Text);
            // The next request's Page_Init reads this value and builds grids of the new size.
            Session["data"]=gpsm;
            Server.Transfer("Pol.aspx");
            gppanel1.Visible = true;
        }

        protected void gpgena_Click(object sender, EventArgs e)
        {
            int gpsm=(int)Session["data"];
            // Empty or out-of-range limits are refused by the validators before they are converted.
            if (!Page.IsValid)
            {
                return;
            }
            // The check must come before generation, because Random.Next throws when its lower
            // bound exceeds its upper bound.
            if(Convert.ToInt32(amin.Text)>Convert.ToInt32(amax.Text))
            {
                err_maca.Text = "minimalna wartość nie może być większa od maksymalna";
            }
            else
            {
                // Regenerating overwrites grid 1 and resets its red marks to black.
                GpGenerowanieMacierzy(gpph1, gpsm, Convert.ToInt32(amin.Text),Convert.ToInt32(amax.Text));
                err_maca.Text = "";
                // Click events run after Page_Load, so the result is computed again for the new matrix.
                Page_Load(sender, e);
            }
        }

        protected void gpgenb_Click(object sender, EventArgs e)
        {
            int gpsm = (int)Session["data"];
            if (!Page.IsValid)
            {
                return;
            }
            if (Convert.ToInt32(bmin.Text) > Convert.ToInt32(bmax.Text))
            {
                err_macb.Text = "minimalna wartość nie może być większa od maksymalna";
            }
            else
            {
                err_macb.Text = "";
                // Same flow as for matrix A, but writes into grid 2 with the B limits.
                GpGenerowanieMacierzy(gpph2, gpsm, Convert.ToInt32(bmin.Text),Convert.ToInt32(bmax.Text));
                Page_Load(sender, e);
                
            }
        }
    }
}
