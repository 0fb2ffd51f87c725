namespace SinProgressive;

public partial class MainPage : ContentPage
{ 
    public double k, L, C, Cg, dt, d, T, H, ep,time;
    int waves;
    
	public MainPage()
	{
		InitializeComponent();
	} //end MainPage
    // handler for clicking Reset button ...
    private void Reset_Clicked(object sender, EventArgs e)
    {
        Freq.Text = " ";
        Length.Text = " ";
        Velocity.Text= " ";
        Group.Text = " ";
        Depth.Text = " ";
        Period.Text = " ";
        Hheight.Text = " ";
        Eps.Text = "0.0";
        DL.Text = " ";
    }

    // handler for clicking Property button
    private void Property_Clicked(object sender, EventArgs e)
    {
        Dispersion dis = new Dispersion();
        // Entries must hold numbers; double.Parse throws on the blank text that Reset leaves.
        double d = double.Parse(Depth.Text);
        double T = double.Parse(Period.Text);
        double H = double.Parse(Hheight.Text);
        double ep = double.Parse(Eps.Text);
        ep = Math.PI* ep/180.0;//degree to radian 
        dis.SetParameter(d, T, H, ep);
        waves++;
        Freq.Text =dis.k.ToString("f3");
        Length.Text = dis.L.ToString("f3");
        Velocity.Text = dis.C.ToString("f3");
        Group.Text = dis.Cg.ToString("f3");
        DL.Text = (d / dis.L).ToString("f3");
       
        double time = 0;
        int phase = 16;
        // One period is split into 16 frames; with T = 8 s, dt is 0.5 s and a full cycle takes 16
        // × 400 ms = 6.4 s on screen.
        dt = T/ phase;
        // The drawable parses Eps again, so it gets degrees, not the radian ep.
        var drawable = new GraphicsDrawable
        {
            d =double.Parse(Depth.Text) ,
            T = double.Parse(Period.Text),
            H = double.Parse(Hheight.Text),
            ep = double.Parse(Eps.Text),
            time = time
        };
        graphicsView.Drawable = drawable;
        graphicsView.Invalidate();
    }

    // handler for clicking Wave button ...
    private async void Wave_Clicked(object sender, EventArgs e)
    {
        Dispersion dis = new Dispersion();
        double d = double.Parse(Depth.Text);
        double T = double.Parse(Period.Text);
        double H = double.Parse(Hheight.Text);
        double ep = double.Parse(Eps.Text);
        ep = Math.PI * ep / 180.0;//degree to radian
        dis.SetParameter(d, T, H, ep);
        Freq.Text = dis.k.ToString("f3");
        Length.Text = dis.L.ToString("f3");
        Velocity.Text = dis.C.ToString("f3");
        Group.Text = dis.Cg.ToString("f3");
        DL.Text = (d/dis.L).ToString("f3");

        double time = 0;
        int phase = 16;
        dt = T / phase;
        // The loop draws the values parsed above, ep back in degrees, until the window closes or Wave
        // or Property is clicked again. Each 400 ms frame advances the wave by dt.
        int wave = ++waves;
        while (wave == waves)
        {
            var drawable = new GraphicsDrawable
            {
                d=d,
                T = T,
                H = H,
                ep = ep * 180.0 / Math.PI,
                time = time
            };
        graphicsView.Drawable = drawable;
        graphicsView.Invalidate();
        // Awaiting lets the UI thread draw the frame and handle input between steps.
        await Task.Delay(400);
        time += dt;
            if(time == T)
            {
                time = 0;
            }
        }
    }//end wave Clicked
}// end MainPage
