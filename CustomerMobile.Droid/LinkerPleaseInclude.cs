/*
 * Touches events and properties of Android widgets, MvvmCross binding types and .NET
 * change-notification interfaces in ordinary code. This follows the common Xamarin pattern of
 * keeping members that bindings reach only by reflection from being stripped by the linker. Each
 * method subscribes to or assigns the members that bindings use, such as Click, CheckedChange,
 * Text, ItemsSource and CollectionChanged. The handler bodies only read or reassign values.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;
using Android.App;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Com.Airbnb.Lottie;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.IoC;
using CustomerMobile.Droid.Views.General;
using Android.Text;

namespace CustomerMobile.Droid
{
    public class LinkerPleaseInclude
    {
        public void Include(Button button)
        {
            // Reading and writing Text inside the Click handler references the event, the getter
            // and the setter in one statement.
            button.Click += (s, e) => button.Text = button.Text ?? "";
        }

        public void Include(CheckBox checkBox)
        {
            checkBox.CheckedChange += (sender, args) => checkBox.Checked = !checkBox.Checked;
        }

        public void Include(Switch @switch)
        {
            @switch.CheckedChange += (sender, args) => @switch.Checked = !@switch.Checked;
        }

        public void Include(Android.Views.View view)
        {
            view.Click += (s, e) => view.ContentDescription = view.ContentDescription ?? "";
        }

        public void Include(TextView text)
        {
            text.AfterTextChanged += (sender, args) => text.Text = text.Text ?? "";
            // Assigning Hint to itself references both its getter and setter.
            text.Hint = text.Hint ?? "";
            text.Click += (s, e) => text.Text = text.Text ?? "";
        }

        public void Include(CheckedTextView text)
        {
            text.TextChanged += (sender, args) => text.Text = text.Text ?? "";
            text.Hint = text.Hint ?? "";
        }

        public void Include(CompoundButton cb)
        {
            cb.CheckedChange += (sender, args) => cb.Checked = !cb.Checked;
        }

        public void Include(SeekBar sb)
        {
            sb.ProgressChanged += (sender, args) => sb.Progress = sb.Progress + 1;
        }

        public void Include(Activity act)
        {
            // The interpolation reads Title and the assignment writes it, covering both accessors.
            act.Title = $"{act.Title}";
        }

        public void Include(INotifyCollectionChanged changed)
        {
            changed.CollectionChanged += (s, e) =>
            {
                // The interpolated string reads every property of the event args so none of them
                // is removed.
                var test = $"{e.Action}{e.NewItems}{e.NewStartingIndex}{e.OldItems}{e.OldStartingIndex}";
            };
        }

        public void Include(ICommand command)
        {
            command.CanExecuteChanged += (s, e) =>
            {
                if (command.CanExecute(null))
                    command.Execute(null);
            };
        }
        public void Include(MvxPropertyInjector injector)
        {
            // Constructing the injector references its parameterless constructor, which the
            // container creates by reflection.
            injector = new MvxPropertyInjector();
        }

        public void Include(INotifyPropertyChanged changed)
        {
            changed.PropertyChanged += (sender, e) =>
            {
                var test = e.PropertyName;
            };
        }

        public void Include(MvxTaskBasedBindingContext context)
        {
            // References both Dispose and the parameterless constructor of the task-based binding
            // context.
            context.Dispose();
            var tBContext = new MvxTaskBasedBindingContext();
            tBContext.Dispose();
        }

        public void Include(RecyclerView.ViewHolder vh, MvxRecyclerView list)
        {
            vh.ItemView.Click += (sender, args) => { };

            vh.ItemView.LongClick += (sender, args) => { };

            // Setting ItemsSource references the property setter that list bindings assign.
            list.ItemsSource = null;

            list.Click += (sender, args) => { };
        }
    }
}
