/*
 * Makes any view act as a button. Attaching adds a tap recognizer and copies the view's binding
 * context onto the behavior. It also keeps that copy current as the context changes. Each tap
 * awaits the chosen animation and only then executes the bound command with its parameter.
 * Detaching removes the recognizer and both handlers that attaching added.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace DailyHoroscopeMobile.Behaviors
{
    /// <summary>
    /// Makes a view act as a button: a tap plays the animation, then runs the command. The
    /// behavior takes the view's binding context, so CommandParameter can bind to the row's item.
    /// </summary>
    public class ViewTappedButtonBehavior : Behavior<View>
    {
        /// <summary>
        /// The properties are bindable so that XAML can bind Command and CommandParameter to the
        /// view model and the row's item.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ViewTappedButtonBehavior));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(ViewTappedButtonBehavior));

        /// <summary>
        /// Holds the last view attached. The binding-context handler and every animation below read
        /// it.
        /// </summary>
        View view;
        readonly TapGestureRecognizer tap = new TapGestureRecognizer();

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public AnimationType AnimationType { get; set; }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            view = bindable;
            // A behavior does not inherit its view's binding context. Without this copy, bindings
            // on Command and CommandParameter would have no source.
            BindingContext = bindable.BindingContext;
            // Keeps the copied context in step when the view is given a new item.
            bindable.BindingContextChanged += OnBindingContextChanged;
            tap.Tapped += OnTapped;
            bindable.GestureRecognizers.Add(tap);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            bindable.GestureRecognizers.Remove(tap);
            tap.Tapped -= OnTapped;
            bindable.BindingContextChanged -= OnBindingContextChanged;
            base.OnDetachingFrom(bindable);
        }

        void OnBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = view.BindingContext;
        }

        /// <summary>
        /// The command runs only after the animation finishes, so the view is back at rest when the
        /// command acts.
        /// </summary>
        async void OnTapped(object sender, EventArgs e)
        {
            await Animate();
            Command?.Execute(CommandParameter);
        }

        async Task Animate()
        {
            // A value with no case below plays no animation, and the command then runs at once.
            switch (AnimationType)
            {
                case AnimationType.Fade:
                    // Opacity dips to 0.3 and returns to 1, taking 100 ms each way, 200 ms in all.
                    await view.FadeTo(0.3, 100);
                    await view.FadeTo(1, 100);
                    break;
                case AnimationType.FlipHorizontal:
                    // The rotation is reset to 0 after each turn. Without the reset, the property
                    // would stay at 360 and the next RotateYTo(360) would not move at all.
                    await view.RotateYTo(360, 200);
                    view.RotationY = 0;
                    break;
                case AnimationType.FlipVertical:
                    await view.RotateXTo(360, 200);
                    view.RotationX = 0;
                    break;
                case AnimationType.Rotate:
                    await view.RotateTo(360, 200);
                    view.Rotation = 0;
                    break;
                case AnimationType.Scale:
                    // Shrinks the view to 90% and back, taking 100 ms each way.
                    await view.ScaleTo(0.9, 100);
                    await view.ScaleTo(1, 100);
                    break;
                case AnimationType.Shake:
                    // Moves the view 10 units left, then 10 right, then back to 0, taking 50 ms
                    // per step, 150 ms in all.
                    await view.TranslateTo(-10, 0, 50);
                    await view.TranslateTo(10, 0, 50);
                    await view.TranslateTo(0, 0, 50);
                    break;
            }
        }
    }
}
