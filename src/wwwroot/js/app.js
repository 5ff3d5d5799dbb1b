// The functions the app's components call through JS interop.

function goBack() {
    history.back();
}

// steps is negative: -2 goes back two pages.
function goBackMany(steps) {
    history.go(steps);
}

function getRadioValue(name) {
    const checked = document.querySelector(`input[type=radio][name="${name}"]:checked`);
    return checked ? checked.value : null;
}

function setRadioChecked(value) {
    document.querySelectorAll('input[type=radio]').forEach(radio => {
        if (radio.value === value) {
            radio.checked = true;
        }
    });
}

function setRadioButtonItemWidths() {
}

// Analytics stand-in: the fund's analytics script is not part of this app.
function logEvent(name, parameters) {
    console.debug('analytics', name, parameters);
}

// content is a byte array, which interop hands over as a Uint8Array, or the bytes as base64 text.
function saveAsFile(fileName, content) {
    const bytes = typeof content === 'string' ? Uint8Array.from(atob(content), c => c.charCodeAt(0)) : content;
    const blob = new Blob([bytes], { type: 'application/octet-stream' });
    const link = document.createElement('a');
    link.href = URL.createObjectURL(blob);
    link.download = fileName;
    document.body.appendChild(link);
    link.click();
    link.remove();
    URL.revokeObjectURL(link.href);
}

// Calls the .NET method when an element matching targetSelector inside containerSelector is clicked.
function addClickListener(dotNetHelper, containerSelector, targetSelector, methodName) {
    const container = document.querySelector(containerSelector);
    if (!container) {
        return;
    }
    container.querySelectorAll(targetSelector).forEach(element => {
        element.addEventListener('click', event => {
            event.preventDefault();
            dotNetHelper.invokeMethodAsync(methodName);
        });
    });
}

function ScrollToId(id) {
    const element = document.getElementById(id);
    if (element) {
        element.scrollIntoView({ block: 'center' });
    }
}

function ScrollToIdIfNeeded(id) {
    const element = document.getElementById(id);
    if (element) {
        element.scrollIntoView({ block: 'nearest' });
    }
}

function SetFocusToElement(id) {
    const element = document.getElementById(id);
    if (element) {
        element.focus();
    }
}

function GetHeightByElementId(id) {
    const element = document.getElementById(id);
    return element ? element.offsetHeight : 0;
}

function moveCursorToEnd(id) {
    const element = document.getElementById(id);
    if (element && element.value !== undefined) {
        element.focus();
        element.setSelectionRange(element.value.length, element.value.length);
    }
}

function reportScrollEnds(element, dotNetHelper) {
    dotNetHelper.invokeMethodAsync('IsScrollViewReachLeftEnd', element.scrollLeft <= 0);
    dotNetHelper.invokeMethodAsync('IsScrollViewReachRightEnd', element.scrollLeft + element.clientWidth >= element.scrollWidth - 1);
}

function HorizontalScrollJSHelper(dotNetHelper) {
    const element = document.getElementById('horizontal_container_scroll');
    if (element) {
        element.addEventListener('scroll', () => reportScrollEnds(element, dotNetHelper));
        reportScrollEnds(element, dotNetHelper);
    }
}

function ScrollLeft(id, dotNetHelper) {
    const element = document.getElementById(id);
    if (element) {
        element.scrollBy({ left: -element.clientWidth / 2, behavior: 'smooth' });
        setTimeout(() => reportScrollEnds(element, dotNetHelper), 400);
    }
}

function ScrollRight(id, dotNetHelper) {
    const element = document.getElementById(id);
    if (element) {
        element.scrollBy({ left: element.clientWidth / 2, behavior: 'smooth' });
        setTimeout(() => reportScrollEnds(element, dotNetHelper), 400);
    }
}

// The date fields are native date inputs, so the browser's own picker is used.
function initialiseDatePicker(dotNetHelper, id) {
}

function openDatePicker(id) {
    const element = document.getElementById(id);
    if (element && element.showPicker) {
        element.showPicker();
    }
}

// content is a PDF's bytes; it is shown in the page's iframe.
function loadIframe(content) {
    const frame = document.querySelector('iframe');
    if (frame) {
        frame.src = URL.createObjectURL(new Blob([content], { type: 'application/pdf' }));
    }
}

// Animations are a plain stand-in: the animation files are not part of this app.
window.lottie = {
    applyToElement: function (element) {
    }
};

function playAnimation(name) {
}

window.menu = {
    applyToElement: function (element) {
    }
};

document.menu = {
    enableButtons: function () {
    }
};

window.tabmenu = {
    applyToElement: function (element) {
    },
    focusOnTab: function (element) {
        const selected = element && element.querySelector('[aria-selected=true]');
        if (selected) {
            selected.focus();
        }
    }
};
